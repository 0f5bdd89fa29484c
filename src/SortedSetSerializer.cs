/*
 * Writes a sorted set as a container node with one child node per element, and reads it back into
 * a new SortedSet of the element serializer's object type. The wrapped element serializer handles
 * each element. Its SerializeAs name is prefixed once, at construction, with the container name,
 * so writing and reading use the same element node name.
 */
namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  /// <summary>
  /// Deserializes element lists.
  /// </summary>
  public class SortedSetSerializer : IListSerializer
  {
    private readonly string _NodeName;
    private readonly ISerializer _ElementSerializer;

    public SortedSetSerializer(string name, ISerializer elementSerializer)
    {
      _NodeName = name ?? throw new ArgumentNullException(nameof(name));
      _ElementSerializer = elementSerializer ?? throw new ArgumentNullException(nameof(elementSerializer));
      // This changes the passed element serializer itself: a name of "Items" and a SerializeAs of
      // "Value" give "ItemsValue".
      _ElementSerializer.SerializeAs = _NodeName + _ElementSerializer.SerializeAs;
    }

    public string NodeName => _NodeName;

    public Type ElementType => _ElementSerializer.ObjectType;

    public bool HideNodeName { get; set; }

    /// <summary>
    /// Serializes an array.
    /// </summary>
    public void Serialize(IWritableNode node, object obj)
    {
      if (!HideNodeName)
        node.PushNode(_NodeName);
      var list = (ISortedSet<IComparable>)obj;
      foreach (var element in list.AsEnumerable())
        _ElementSerializer.Serialize(node, element);
      if (!HideNodeName)
        node.PopNode();
    }

    /// <summary>
    /// Deserializes an array.
    /// </summary>
    public object Deserialize(IReadableNode xNode)
    {
      // The set type is built by reflection from ObjectType, and each element read back is cast to
      // IComparable before it is added.
      var sortedSet = (ISortedSet<IComparable>)Activator.CreateInstance(typeof(SortedSet<>).MakeGenericType(_ElementSerializer.ObjectType));
      var elementList = xNode.ReadElementSubNodes(_ElementSerializer.SerializeAs, true).ToList();
      elementList.ForEach(item => sortedSet.Add((IComparable)_ElementSerializer.Deserialize(item)));
      return sortedSet;
    }
  }
}
