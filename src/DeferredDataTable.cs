namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml;
using Common;
using Common.IO.Compression;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.IO.Compression;

/// <summary>
/// This dictionary stores deferred data values. <remarks>Deferred data are not loaded until the first attempted access.</remarks>
/// </summary>
public sealed class DeferredDataTable
{
  /// <summary>
  /// Initializes a new instance of the <see cref="DeferredDataTable" /> class.
  /// </summary>
  /// <param name="context">
  /// The context.
  /// </param>
  /// <param name="prefix">
  /// The prefix of stored files.
  /// </param>
  /// <exception cref="System.ArgumentNullException">
  /// <paramref name="context" /> is <c>null</c>.
  /// </exception>
  internal DeferredDataTable(SerializationContext context, string prefix = "PageData")
  {
    this._Context = context ?? throw new ArgumentNullException(nameof(context));
    // With the default prefix, the index is "PageData.xml" and payloads lie under "PageData/".
    this._Prefix = prefix + "/";
    this._DataFile = prefix + ".xml";
  }

  #region Current

  /// <summary>
  /// Gets a node.
  /// </summary>
  /// <value>The node.</value>
  public IReadableNode this[Guid key] => this._DeferredEntries.TryGetValue(key, out DeferredDataEntry node)
                                           ? node.Node.Children.First()
                                           : null;

  /// <summary>
  /// Gets the count of entries.
  /// </summary>
  public int Count => this._DeferredEntries.Count;

  #endregion

  #region Public

  /// <summary>
  /// Adds the specified name.
  /// </summary>
  /// <param name="name">The name.</param>
  /// <param name="deferredNode">The deferred node code.</param>
  /// <returns>the guid of the added data</returns>
  public Guid Add(string name, Action<IWritableNode> deferredNode)
  {
    Guid result = Guid.NewGuid();
    // A null or empty name becomes the current count, e.g. the third unnamed entry gets "2". This
    // can repeat a name, but entries are keyed by Guid, and Serialize makes file names distinct.
    if ( string.IsNullOrEmpty(name) )
      name = this.Count.ToString(CultureInfo.InvariantCulture);
    // Create runs the callback at once, so the node tree is captured when Add is called, not when
    // the table is saved.
    this._DeferredEntries[result] = DeferredDataEntry.Create(name, deferredNode, this._Context);
    return result;
  }

  /// <summary>
  /// Removes the specified guid.
  /// </summary>
  /// <param name="key">The guid.</param>
  public void Remove(Guid key) =>
    this._DeferredEntries.Remove(key);

  /// <summary>
  /// Clears deferred datas.
  /// </summary>
  public void Clear() =>
    this._DeferredEntries.Clear();

  #endregion

  #region IRawDataTable

  /// <summary>
  /// Saves the raw data to a ZIP file.
  /// </summary>
  /// <param name="zipArchive">The zip archive.</param>
  public void SaveToZip(ZipArchive zipArchive)
  {
    // An empty table writes no index, and reading an archive without an index yields an empty
    // table, so the round trip stays consistent.
    if ( this.Count == 0 ) return;

    // The index entry is created and its stream closed inside Serialize before any payload entry
    // is created, because a ZipArchive being written allows only one open entry stream at a time.
    var dataEntry = zipArchive.CreateStableEntry(this._DataFile);
    Dictionary<string, DeferredDataEntry> entries = this.Serialize(dataEntry);

    foreach ( KeyValuePair<string, DeferredDataEntry> entry in entries )
    {
      using var stream = zipArchive.CreateStableEntry(this._Prefix + entry.Key).Open();
      entry.Value.Write(stream, this._Context);
    }
  }

  /// <summary>
  /// Reads the raw data to a ZIP file.
  /// </summary>
  /// <param name="filename">The zip file.</param>
  public void ReadFromZip(string filename)
  {
    using ObjectPool<ZipArchive> pool = new ObjectPool<ZipArchive>(()=>RawDataTable.CreateZipArchive(filename), 8);
    this.ReadFromZip(pool);
  }

  /// <summary>
  /// Reads the raw data to a ZIP file.
  /// </summary>
  /// <param name="zipFile">The zip file.</param>
  public void ReadFromZip(ZipArchive zipFile)
  {
    // A single given archive is reused for every read through the pool.
    this.ReadFromZip(new SingletonObjectPool<ZipArchive>(zipFile));
  }

  /// <summary>
  /// Reads the raw data to a ZIP file.
  /// </summary>
  /// <param name="pool">The zip file pool.</param>
  private void ReadFromZip(IObjectPool<ZipArchive> pool)
  {
    // Existing entries are dropped before reading, so a failed read leaves the table empty or
    // partly filled.
    this.Clear();

    Dictionary<string, ZipArchiveEntry> entries;

    // SaveName is preferred, and Name is used when the index has no SaveName attribute.
    var items = this.Deserialize(pool, out entries)
            .Select(e=> new
            {
                        Key   = e.Key,
                        Entry = e.Value,
                        ZipEntry= RawDataTable.FindZipEntry(pool, e.Value.SaveName ?? e.Value.Name, entries)
                    })
            .AsParallel()
            .Select(item =>
            {
              using var stream = item.ZipEntry.ToStream();
              return Tuple.Create(item.Key, DeferredDataEntry.Read(item.Entry.Name, stream, this._Context));
            }).ToArray();

    foreach ( var (key, value) in items )
      this._DeferredEntries[key] = value;
  }

  /// <summary>
  /// Serializes the specified data entry.
  /// </summary>
  /// <param name="dataEntry">The data entry.</param>
  /// <returns>a list of file names and associated raw data entries</returns>
  private Dictionary<string, DeferredDataEntry> Serialize(ZipArchiveEntry dataEntry)
  {
    // Holds the file names already used, so GenerateFilename can give each entry a distinct file.
    var fileNames = new HashSet<string>();
    var entries = new Dictionary<string, DeferredDataEntry>();
    using ( Stream stream = dataEntry.Open() )
    using ( Serializer serializer = Serializer.CreateXmlStreamSerializer(stream) )
    {
      serializer.PushNode("RawDataTable");
      foreach ( KeyValuePair<Guid, DeferredDataEntry> entry in this._DeferredEntries )
      {
        // The same file name is used for the zip entry and the SaveName attribute, which is how
        // reading finds each payload.
        string filename = RawDataTable.GenerateFilename(entry.Value.Name, fileNames);
        fileNames.Add(filename);
        entries.Add(filename, entry.Value);

        serializer.PushNode("Entry");
        serializer.WriteGuidAttribute("Guid", entry.Key);
        serializer.WriteStringAttribute(nameof(SerializationEntry.Name), entry.Value.Name);
        serializer.WriteStringAttribute(nameof(SerializationEntry.SaveName), filename);
        serializer.PopNode();
      }

      serializer.PopNode();
    }

    return entries;
  }

  /// <summary>
  /// Deserializes the specified data entry.
  /// </summary>
  /// <param name="pool">The zip pool</param>
  /// <param name="entries">The entries.</param>
  /// <returns>a list of file names and associated raw data entries</returns>
  private Dictionary<Guid, SerializationEntry> Deserialize(IObjectPool<ZipArchive> pool, out Dictionary<string, ZipArchiveEntry> entries)
  {
    var result = new Dictionary<Guid, SerializationEntry>();
    using var item = pool.Get();
    entries = new Dictionary<string, ZipArchiveEntry>();

    ZipArchiveEntry metaEntry = item.Value.GetEntry(this._DataFile);

    // Without an index file the result and the entry map stay empty, and the table loads nothing.
    if ( metaEntry == null ) return result;

    // Keys are e.Name, the file name without its folder. ToDictionary throws if two entries under
    // the prefix share a file name in different subfolders.
    entries = item.Value.Entries.Where(e=> e.FullName.StartsWith(this._Prefix)).ToDictionary(e=>e.Name);

    using Stream stream = metaEntry.Open();
    IReadableNode node = Deserializer.CreateXmlStreamDeserializer(stream);
    foreach ( IReadableNode entryNode in node.ReadNodes("Entry") )
    {
      var guid = entryNode.ReadGuidAttribute("Guid");
      var name = entryNode.ReadStringAttribute(nameof(SerializationEntry.Name));
      // SaveName is optional in the index; when it is absent the entry is looked up by Name.
      var saveName = entryNode.HasAttribute(nameof(SerializationEntry.SaveName))
                       ? entryNode.ReadStringAttribute(nameof(SerializationEntry.SaveName))
                       : null;
      // If a Guid repeats in the index, the last entry wins.
      result[guid] = new SerializationEntry { Name = name, SaveName = saveName };
    }

    return result;
  }

  #endregion
  #region Inner Types

  /// <summary>
  /// Holds a wrapper node named after the entry; the payload is the wrapper's first child. If the
  /// callback wrote nothing, the indexer's First() throws InvalidOperationException.
  /// </summary>
  private class DeferredDataEntry
  {
    private DeferredDataEntry(string name, InMemoryNode node)
    {
      this.Name = name;
      this.Node = node;
    }

    #region Current

    public string Name { get; }
    public InMemoryNode Node { get; }

    #endregion

    #region Public

    public void Write(Stream stream, SerializationContext context)
    {
      using Serializer serializer = Serializer.CreateXmlStreamSerializer(stream, context);
      // Only the first top-level node is written, so any further nodes the callback wrote are not
      // saved. With no child at all, the stream receives nothing from this entry.
      IReadableNode node = this.Node.ReadNodes().FirstOrDefault();
      node?.CopyTo(serializer);
    }

    #endregion

    #region Static

    public static DeferredDataEntry Create(string name, Action<IWritableNode> deferredNode, SerializationContext context)
    {
      var node = new InMemoryNode(NodeData.CreateEmptyElement(name), null, 0, context);
      Serializer serializer = new Serializer(new InMemoryNodeWriter(context, node), context);
      deferredNode(serializer);
      return new DeferredDataEntry(name, node);
    }

    public static DeferredDataEntry Read(string name, Stream stream, SerializationContext context)
    {
      IReadableNode node = Deserializer.CreateXmlStreamDeserializer(stream, context);
      // The parsed root is wrapped like a created entry, so read and added entries both expose
      // their payload as the first child.
      var memory = new InMemoryNode(NodeData.CreateEmptyElement(name), null, 0, context);
      memory.AddChildNode(node);
      return new DeferredDataEntry(name, memory);
    }

    #endregion

  }

  private class SerializationEntry
  {
    public string Name;
    public string SaveName;
  }

  #endregion

  #region Fields

  private readonly string _Prefix;
  private readonly string _DataFile;

  private readonly SerializationContext _Context;

  private readonly Dictionary<Guid, DeferredDataEntry> _DeferredEntries = new Dictionary<Guid, DeferredDataEntry>();

  #endregion

}
