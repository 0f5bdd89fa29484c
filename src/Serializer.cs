namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
  using System;
  using System.IO;

  /// <summary>
  /// Serializes objects to xml.
  /// </summary>
  public class Serializer : IWritableNode, IDisposable
  {
    /// <summary>
    /// Raw data, deferred nodes and resources are registered in _Context, and only their ids go
    /// into the xml. The node writer receives the xml structure alone.
    /// </summary>
    private readonly SerializationContext _Context;
    private readonly INodeWriter _NodeWriter;
    private readonly ResourceHandling _ResourceHandling;

    /// <summary>
    /// Ctor.
    /// </summary>
    /// <param name="nodeWriter">The output writer.</param>
    /// <param name="context">A serialization context.</param>
    /// <param name="resourceHandling">The desired resource handling.</param>
    internal Serializer(INodeWriter nodeWriter, SerializationContext context, ResourceHandling resourceHandling = ResourceHandling.UseResourceTable)
    {
      // A null writer or context fails here, not at the first write.
      _NodeWriter = nodeWriter ?? throw new ArgumentNullException(nameof(nodeWriter));
      _Context = context ?? throw new ArgumentNullException(nameof(context));
      _ResourceHandling = resourceHandling;
    }

    public static Serializer CreateInMemorySerializer(InMemoryState state)
    {
      // The writer and the serializer share state.Context, so ids registered here resolve against
      // the tables the in-memory writer uses. Resource handling is always the resource table for
      // this factory.
      return new Serializer(new InMemoryNodeWriter(state.Context, state.InMemoryNode), state.Context, ResourceHandling.UseResourceTable);
    }

    /// <summary>
    /// Creates a <see cref="Serializer"/> that writes into a stream.
    /// </summary>
    /// <param name="stream">Output stream.</param>
    /// <param name="context">The desired serialization context.</param>
    /// <param name="resourceHandling">The desired resource handling.</param>
    /// <param name="formatted">true if formatting with indentation and newlines is desired.</param>
    /// <returns>A serializer instance.</returns>
    public static Serializer CreateXmlStreamSerializer(Stream stream, SerializationContext context = null, ResourceHandling resourceHandling = ResourceHandling.UseResourceTable, bool formatted = false)
    {
      // Without a context each call builds a new one, so two stream serializers never share raw
      // data ids or resource tables. The formatted flag only reaches the node writer.
      return new Serializer(new XmlStreamNodeWriter(stream, formatted), context ?? new SerializationContext(null, "BinaryData", "PageData", null), resourceHandling);
    }

    /// <summary>
    /// Serializes an object directly into a stream.
    /// </summary>
    /// <typeparam name="T">An object implementing <see cref="ISerializable"/>.</typeparam>
    /// <param name="stream">Output stream.</param>
    /// <param name="obj">An object.</param>
    /// <param name="resourceHandling">The desired resource handling.</param>
    /// <param name="formatted">true if formatting with indentation and newlines is desired.</param>
    public static void SerializeToStream<T>(Stream stream, T obj, ResourceHandling resourceHandling = ResourceHandling.UseResourceTable, bool formatted = false)
      where T : ISerializable
    {
      // The using disposes the node writer even if Serialize throws. In that case PopNode is
      // skipped and the root element stays open.
      using var serializer = CreateXmlStreamSerializer(stream, resourceHandling: resourceHandling, formatted: formatted);
      // The root element is named after the static type T, not the runtime type of obj.
      serializer.PushNode(typeof(T).Name);
      obj.Serialize(serializer);
      serializer.PopNode();
    }

    /// <summary>
    /// Clears internal data.
    /// </summary>
    public void Dispose()
    {
      // Only the node writer is disposed; the context is left to whoever created it.
      _NodeWriter.Dispose();
    }

    /// <summary>
    /// Creates a container for end elements.
    /// </summary>
    /// <param name="name">Name of the XML tag.</param>
    public void PushNode(string name)
    {
      _NodeWriter.PushNode(name);
    }

    /// <summary>
    /// Removes the most recently pushed node element from the container. For each PushNode there must be one PopNode within the same scope!
    /// </summary>
    public void PopNode()
    {
      // Push and pop balance is not checked here; it is left entirely to the node writer.
      _NodeWriter.PopNode();
    }

    /// <summary>
    /// Writes xml data for an element.
    /// </summary>
    /// <param name="data">The element to write.</param>
    public void WriteElement(NodeData data)
    {
      _NodeWriter.WriteElement(data);
    }

    /// <summary>
    /// Writes xml data for an attribute.
    /// </summary>
    /// <param name="data">The attribute to write.</param>
    public void WriteAttribute(NodeData data)
    {
      _NodeWriter.WriteAttribute(data);
    }

    /// <summary>
    /// Writes xml data for a content.
    /// </summary>
    /// <param name="data">The element to write.</param>
    public void WriteContent(NodeData data)
    {
      _NodeWriter.WriteContent(data);
    }

    /// <summary>
    /// Writes a raw data reference. Raw data is stored or pushed to other media.
    /// </summary>
    /// <typeparam name="T">An object.</typeparam>
    /// <param name="obj">The object for which to store raw data.</param>
    /// <param name="callback">The serialization callback.</param>
    /// <param name="descriptor">A previously created descriptor instance.</param>
    public void WriteRawData<T>(T obj, RawDataSerializationCallback<T> callback, RawDataDescriptor<T> descriptor)
    {
      // Only the key from the raw data table goes into the xml. The data itself is produced later
      // through the callback stored in the context. Category, sharing, compression, md5 and length
      // all come from the descriptor.
      var rawDataId  = _Context.RawData.CreateEntry(obj, descriptor.Name, descriptor.Category, descriptor.IsSharable, callback, descriptor.IsCompressable, descriptor.Md5, descriptor.CanComputeMd5, descriptor.Length, descriptor.Comparer).Key;
      // All raw data overloads and WriteDeferredNode emit the same RawDataRef element with one
      // Guid attribute. A reader can tell them apart only by which context table holds the Guid.
      PushNode("RawDataRef");
      // The attribute must be written between PushNode and PopNode so that it lands on RawDataRef
      // and not on the enclosing node.
      this.WriteGuidAttribute("Guid", rawDataId);
      PopNode();
    }

    public void WriteRawData(string name, byte[] data)
    {
      // Variant for bytes already in memory: no callback, descriptor or comparer is involved.
      var rawDataId = _Context.RawData.CreateEntry(name, data).Key;
      PushNode("RawDataRef");
      this.WriteGuidAttribute("Guid", rawDataId);
      PopNode();
    }


    /// <summary>
    /// Writes a raw data reference. Raw data is stored or pushed to other media.
    /// </summary>
    /// <typeparam name="T">An object.</typeparam>
    /// <param name="obj">The object for which to store raw data.</param>
    /// <param name="name">The raw data name.</param>
    /// <param name="shareable">True is data is sharable.</param>
    /// <param name="callback">The serialization callback.</param>
    /// <param name="isCompressable">True is data is compressable.</param>
    /// <param name="md5">The md5 value of this data (if already calculated).</param>
    /// <param name="md5able">True if the md5 checksum can be computed.</param>
    /// <param name="length">The length of the data.</param>
    /// <param name="comparer">An optional comparer for data comparison.</param>
    public void WriteRawData<T>(T obj, string name, bool shareable, RawDataSerializationCallback<T> callback, bool isCompressable = true, Guid? md5 = null, bool md5able = false, int? length = null, System.Collections.Generic.IEqualityComparer<T> comparer = null)
    {
      // Same as the descriptor overload, but null is passed for the category.
      var rawDataId = _Context.RawData.CreateEntry(obj, name, null, shareable, callback, isCompressable, md5, md5able, length, comparer).Key;
      PushNode("RawDataRef");
      this.WriteGuidAttribute("Guid", rawDataId);
      PopNode();
    }

    /// <summary>
    /// Writes a reference to data. The data can be node data, but must be available later through deserialization callbacks.
    /// </summary>
    /// <param name="name">The name of the data node to store.</param>
    /// <param name="deferredNode">The serialization callback.</param>
    public void WriteDeferredNode(string name, Action<IWritableNode> deferredNode)
    {
      // Deferred nodes take their id from a separate table, yet they are referenced with the same
      // RawDataRef element as raw data.
      var deferredDataId = _Context.DeferredData.Add(name, deferredNode);
      PushNode("RawDataRef");
      this.WriteGuidAttribute("Guid", deferredDataId);
      PopNode();
    }

    /// <summary>
    /// Writes a reference to a resource object.
    /// </summary>
    /// <typeparam name="T">An object.</typeparam>
    /// <param name="resource">The object to write.</param>
    public void WriteResource<T>(T resource)
    {
      // With the resource table, the resource is stored in the context and only its reference is
      // written, as the ResId attribute of the current node. Otherwise the serializer for the
      // static type T writes the resource inline into the current node, without pushing a node of
      // its own.
      if (_ResourceHandling == ResourceHandling.UseResourceTable)
      {
        var reference = _Context.AddResource(resource);
        this.WriteStringAttribute("ResId", reference.ToString());
      }
      else
        _Context.GetResourceSerializer<T>().Serialize(this, resource);
    }
  }
}
