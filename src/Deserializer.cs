namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml;

using System;
using System.IO;
using System.Reflection;

/// <summary>
/// a factory to create deserializer components like in memory state, stream reader etc...
/// </summary>
public static class Deserializer
{
  /// <summary>
  /// The base version
  /// </summary>
  internal readonly static Version BaseVersion = Assembly.GetAssembly(typeof(Deserializer)).GetName().Version;

  /// <summary>
  /// Creates the in memory deserializer
  /// </summary>
  /// <param name="state">The state.</param>
  /// <returns>a deserializer</returns>
  public static IReadableNode CreateInMemoryDeserializer(InMemoryState state)
  {
    // Returns the state's own root node rather than a copy, so reads see whatever the state holds;
    // a null state throws here.
    return state.RootNode;
  }

  /// <summary>
  /// Creates the XML stream deserializer.
  /// </summary>
  /// <param name="stream">The stream.</param>
  /// <param name="context">The context.</param>
  /// <returns>a deserializer</returns>
  public static IReadableNode CreateXmlStreamDeserializer(Stream stream, SerializationContext context = null)
  {
    // A null context is replaced by a fresh default one per call, so the reader never receives
    // null.
    context ??= new SerializationContext();
    return new XmlStreamNodeReader(stream, context).RootNode;
  }

  /// <summary>
  /// Creates the XML stream deserializer.
  /// </summary>
  /// <param name="xml">The xml.</param>
  /// <param name="context">The context.</param>
  /// <returns>a deserializer</returns>
  public static IReadableNode CreateXmlStreamDeserializer(string xml, SerializationContext context = null)
  {
    context ??= new SerializationContext();
    return new XmlStreamNodeReader(xml, context).RootNode;
  }
}
