namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml;

using Common.Enum;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media;
using System.Xml;

/// <summary>
/// extensions to deserialize items easily
/// </summary>
public static class DeserializerExtensions
{
  /// <summary>
  /// Deserializes from XML stream.
  /// </summary>
  /// <typeparam name="T">the item type</typeparam>
  /// <param name="stream">The stream.</param>
  /// <returns>a new item</returns>
  public static T DeserializeFromXmlStream<T>(Stream stream) where T : ISerializable, new()
  {
    var instance = new T();
    Deserializer.CreateXmlStreamDeserializer(stream).Deserialize(instance);
    return instance;
  }

  /// <summary>
  /// Serializes the specified node as a new instance of <typeparamref name="T" />..
  /// </summary>
  /// <typeparam name="T">the item type</typeparam>
  /// <param name="node">The node.</param>
  /// <returns>a new item</returns>
  public static T Deserialize<T>(this IReadableNode node) where T : ISerializable, new()
  {
    var instance = new T();
    node.Deserialize(instance);
    return instance;
  }

  /// <summary>
  /// Serializes the specified node using type information.
  /// </summary>
  /// <typeparam name="T">the item type</typeparam>
  /// <param name="node">The node.</param>
  /// <returns>a new item</returns>
  /// <exception cref="System.ArgumentNullException">node</exception>
  public static T DeserializeFromTypeInfo<T>(this IReadableNode node) where T : ISerializable
  {
    // The cast throws InvalidCastException if the type info names a type not assignable to T.
    var instance = (T) node.CreateObjectFromTypeInfo();
    node.Deserialize(instance);
    return instance;
  }

  /// <summary>
  /// Serializes the specified node to the specified serializable.
  /// </summary>
  /// <param name="node">The node.</param>
  /// <param name="serializable">The serializable.</param>
  public static void Deserialize(this IReadableNode node, ISerializable serializable)
  {
    // A null target is ignored, and the node's children are not read.
    if ( serializable == null ) return;

    var extended = serializable as IExtendedSerializable;
    // Begin and End get the node's version. End is skipped if a child's Deserialize throws.
    extended?.BeginDeserialization(node.Version);

    // Each direct child is passed in document order; the serializable decides what to do by the
    // child's name.
    foreach ( IReadableNode subNode in node.ReadNodes() )
      serializable.Deserialize(subNode);

    extended?.EndDeserialization(node.Version);
  }

  /// <summary>
  /// Deserializes an element list containing strings.
  /// </summary>
  /// <param name="node">The node.</param>
  /// <returns>an array of string</returns>
  public static string[] ReadStringElementList(this IReadableNode node)
  {
    return node.ReadNodes().Select(n => n.ReadStringElement()).ToArray();
  }

  /// <summary>
  /// Deserializes an element list containing integers.
  /// </summary>
  /// <param name="node">The node.</param>
  /// <returns>an array of integers</returns>
  public static int[] ReadIntegerElementList(this IReadableNode node)
  {
    return node.ReadNodes().Select(n => n.ReadIntegerElement()).ToArray();
  }


  /// <summary>
  /// Deserializes an element list containing doubles.
  /// </summary>
  /// <param name="node">The node.</param>
  /// <returns>an array of doubles</returns>
  public static double[] ReadDoubleElementList(this IReadableNode node)
  {
    return node.ReadNodes().Select(n => n.ReadDoubleElement()).ToArray();
  }

  /// <summary>
  /// Deserializes an element list containing GUIDs.
  /// </summary>
  /// <param name="node">The node.</param>
  /// <returns>an array of GUIDs</returns>
  public static Guid[] ReadGuidElementList(this IReadableNode node)
  {
    return node.ReadNodes().Select(n => n.ReadGuidElement()).ToArray();
  }

  /// <summary>
  /// Deserializes a color attribute.
  /// </summary>
  /// <param name="node">The node.</param>
  /// <param name="name">The attribute name.</param>
  /// <returns>a <see cref="Color" /> item</returns>
  public static Color ReadColorAttribute(this IReadableNode node, string name)
  {
    return IntegerToColor(node.ReadIntegerAttribute(name));
  }

  /// <summary>
  /// Deserializes a color element.
  /// </summary>
  /// <param name="node">The node.</param>
  /// <returns>a <see cref="Color" /> item</returns>
  public static Color ReadColorElement(this IReadableNode node)
  {
    return IntegerToColor(node.ReadIntegerElement());
  }

  /// <summary>
  /// Converts the integer to a color.
  /// </summary>
  /// <param name="value">The value.</param>
  /// <returns>a color value</returns>
  private static Color IntegerToColor(int value)
  {
    // The value is packed ARGB: alpha in bits 24-31, red 16-23, green 8-15, blue 0-7. Masking
    // after the shift handles negative ints, e.g. 0x80FF0000 gives A=128, R=255, G=0, B=0.
    byte a = (byte) ((value >> 24) & 0xFF);
    byte blue = (byte) (value & 255);
    byte green = (byte) ((value >> 8) & 255);
    byte red = (byte) ((value >> 16) & 255);

    return Color.FromArgb(a, red, green, blue);
  }

  /// <summary>
  /// Reads the nodes.
  /// </summary>
  /// <param name="node">The node.</param>
  /// <param name="name">The child node name.</param>
  /// <returns>an enumeration of nodes</returns>
  public static IEnumerable<IReadableNode> ReadNodes(this IReadableNode node, string name)
  {
    // String == is an ordinal, case-sensitive comparison; the result is evaluated lazily.
    return node.ReadNodes().Where(item => item.Name == name);
  }

  /// <summary>
  /// Reads the sub nodes with the given name.
  /// </summary>
  /// <param name="node">The node.</param>
  /// <param name="name">The child node name.</param>
  /// <param name="recursive">if set to <c>true</c> the sub nodes of other names are searched as well.</param>
  /// <returns>an enumeration of nodes</returns>
  public static IEnumerable<IReadableNode> ReadElementSubNodes(this IReadableNode node, string name, bool recursive)
  {
    foreach ( IReadableNode subNode in node.ReadNodes() )
    {
      // A matching node's own children are not searched; recursion only goes into nodes that do
      // not match.
      if ( subNode.Name == name )
        yield return subNode;
      else if ( recursive )
        foreach ( IReadableNode item in subNode.ReadElementSubNodes(name, true) )
          yield return item;
    }
  }
}
