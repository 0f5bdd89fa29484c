using System;
using System.IO;
using Zenlelio.WELVIREL.PiWeb.Common.IO;
using Zenlelio.WELVIREL.PiWeb.Common.Security.Cryptography;


// ReSharper disable once CheckNamespace
namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
  /// <summary>
  /// Base class for raw data entries.
  /// </summary>
  public abstract class RawDataEntry
  {
    /// <summary>
    /// Create a raw data entry.
    /// </summary>
    /// <param name="key">The key of the raw data entry.</param>
    /// <param name="name">The name of the raw data entry.</param>
    /// <param name="category">The category of the raw data entry.</param>
    /// <param name="isCompressable">Indicates whether the raw data entry can be compressed.</param>
    /// <param name="md5">The already computed MD5 hash.</param>
    protected RawDataEntry(Guid key, string name, string category, bool isCompressable, Guid? md5 = null)
    {
      Name = name;
      Category = category;
      Key = key;
      IsCompressable = isCompressable;

      // The hash may be null here. ComputeMD5 fills it on first use, and MaybeMD5 only reports
      // what is already known.
      _MD5 = md5;
    }


    /// <summary>
    /// Gets serialized object stream.
    /// </summary>
    /// <returns>Stream The stream with the serialized data.</returns>
    public abstract Stream GetSerializedObjectStream();


    /// <summary>
    /// Gets the unique id of the raw data entry.
    /// </summary>
    /// <value>The key.</value>
    public Guid Key { get; private set; }

    /// <summary>
    /// Gets the name.
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// Gets the category.
    /// </summary>
    public string Category { get; }

    /// <summary>
    /// Indicates whether the raw data entry is compressable.
    /// </summary>
    public bool IsCompressable { get; }

    /// <summary>
    /// Gets the reference key of the underlying data. This key is used to check whether two raw data entries
    /// reference the same underlying data.
    /// </summary>
    public virtual object DataReferenceKey { get; }


    /// <summary>
    /// Gets the already computed MD5 hash.
    /// </summary>
    /// <return>Guid? The MD5 hash.</return>
    public virtual Guid? MaybeMD5
    {
      get { return _MD5; }
    }

    /// <summary>
    /// Gets the length of the serialized object stream.
    /// </summary>
    /// <return>Int? The number of bytes.</return>
    public virtual int? Length
    {
      get
      {
        int? length = null;

        // The buffer is held through a weak reference, so Target can be null once it has been
        // collected. In that case the length comes from the stream instead.
        if (_CachedBuffer != null)
        {
          var buffer = (ChunkedMemoryBuffer)_CachedBuffer.Target;

          if (buffer != null)
            length = buffer.Length;
        }

        if (length == null)
        {
          var stream = GetSerializedObjectStream();

          // Only seekable streams report a length. Otherwise the result stays null. The long
          // length is narrowed to int.
          if (stream.CanSeek)
            length = (int)stream.Length;
        }

        return length;
      }
    }

    /// <summary>
    /// Gets the content of <see cref="GetSerializedObjectStream"/> as a buffer.
    /// </summary>
    /// <return>HashedMemoryBuffer The memory buffer.</return>
    public virtual HashedMemoryBuffer GetSerializedObjectBuffer()
    {
      HashedMemoryBuffer buffer = null;

      // Each call wraps the cached chunked buffer in a new HashedMemoryBuffer with the current
      // MaybeMD5. If the buffer has been collected, it is rebuilt from the stream below.
      if (_CachedBuffer != null)
        buffer = _CachedBuffer.Target is ChunkedMemoryBuffer cached ? new HashedMemoryBuffer(cached, MaybeMD5) : null;

      if (buffer == null)
      {
        buffer = new HashedMemoryBuffer(new ChunkedMemoryBuffer(GetSerializedObjectStream()), MaybeMD5);
        // Only the chunked buffer is cached. The returned wrapper keeps it alive while the caller
        // uses it.
        _CachedBuffer = new WeakReference(buffer.Buffer);
      }

      return buffer;
    }

    /// <summary>
    /// Writes the content of <see cref="GetSerializedObjectStream"/> into given stream
    /// </summary>
    public virtual void WriteObjectTo(Stream stream)
    {
      var sourceStream = GetSerializedObjectStream();
      // Copies in blocks of 0x10000 = 65536 bytes until Read returns 0.
      var buffer = new byte[0x10000];

      int read;
      while ((read = sourceStream.Read(buffer, 0, buffer.Length)) > 0)
        stream.Write(buffer, 0, read);
    }

    /// <summary>
    /// Gets the MD5 hash of the raw data entry's content.
    /// </summary>
    public virtual Guid? ComputeMD5()
    {
      // Computed at most once when it succeeds. Later calls and MaybeMD5 return the stored value.
      return _MD5 ?? (_MD5 = HashBuilder.ComputeHash(GetSerializedObjectStream()));
    }


    private Guid? _MD5;

    /// <summary>
    /// Contains the cached buffer of the serialized stream.
    /// Be careful! This does not mean that every call of GetSerializedObjectStream() will
    /// record the requested stream into the buffered memory. A weak reference will be used.
    /// </summary>
    protected WeakReference _CachedBuffer;
  }
}
