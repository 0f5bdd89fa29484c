namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
  using System;

  /// <summary>
  /// Serializes objects of one type into nodes and reads them back.
  /// </summary>
  public interface ISerializer
  {
    /// <summary>
    /// Gets or sets the node name the objects are written as.
    /// </summary>
    string SerializeAs { get; set; }

    /// <summary>
    /// Gets the type of the serialized objects.
    /// </summary>
    Type ObjectType { get; }

    /// <summary>
    /// Serializes an object.
    /// </summary>
    void Serialize(IWritableNode node, object obj);

    /// <summary>
    /// Deserializes an object.
    /// </summary>
    object Deserialize(IReadableNode node);
  }
}
