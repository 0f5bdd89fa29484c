namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
  using System;

  /// <summary>
  /// Serializes lists of elements.
  /// </summary>
  public interface IListSerializer
  {
    /// <summary>
    /// Gets the name of the node holding the elements.
    /// </summary>
    string NodeName { get; }

    /// <summary>
    /// Gets the type of the elements.
    /// </summary>
    Type ElementType { get; }

    /// <summary>
    /// Gets or sets whether the elements are written directly into the node, without a node called <see cref="NodeName"/>.
    /// </summary>
    bool HideNodeName { get; set; }

    /// <summary>
    /// Serializes a list.
    /// </summary>
    void Serialize(IWritableNode node, object obj);

    /// <summary>
    /// Deserializes a list.
    /// </summary>
    object Deserialize(IReadableNode node);
  }
}
