using System;
using System.IO;
using Zenlelio.WELVIREL.PiWeb.Common.IO;


// ReSharper disable once CheckNamespace
namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
  /// <summary>
  /// Raw data entry the content of which is created by an user callback.
  /// </summary>
  public class CallbackRawDataEntry<T> : RawDataEntry
  {
    /// <summary>
    /// Constructs a raw data entry with user defined serialization callback.
    /// </summary>
    /// <param name="argument">The argument which is passed to the serialization callback.</param>
    /// <param name="key">The key of the raw data entry.</param>
    /// <param name="name">The name of the raw data entry.</param>
    /// <param name="category">The category of the raw data entry.</param>
    /// <param name="shareable">Indicates whether the raw data entry is shareable. It is only shared if the argument are equal.</param>
    /// <param name="isCompressable">Indicates whether the raw data entry can be compressed.</param>
    /// <param name="callback">The serialization callback. It is called when the serialized object stream is accessed for the first time.</param>
    public CallbackRawDataEntry(T argument, Guid key, string name, string category, bool shareable, bool isCompressable, RawDataSerializationCallback<T> callback)
      : base(key, name, category, isCompressable)
    {
      // Length is never set here, so it stays null. _MD5able keeps its field default of true, so
      // the hash can always be computed.
      Argument = argument;
      IsShareable = shareable;
      _SerializationCallback = callback;
    }

    /// <summary>
    /// Constructs a raw data entry with user defined serialization callback for raw data descriptors.
    /// </summary>
    /// <param name="argument">The argument which is passed to the serialization callback.</param>
    /// <param name="key">The key of the raw data entry.</param>
    /// <param name="name">The name of the raw data entry.</param>
    /// <param name="category">The category of the raw data entry.</param>
    /// <param name="shareable">Indicates whether the raw data entry is shareable. It is only shared if the argument are equal.</param>
    /// <param name="md5">The already computed MD5 hash.</param>
    /// <param name="md5able">Indicates whether can compute the MD5 hash.</param>
    /// <param name="isCompressable">Indicates whether the raw data entry can be compressed.</param>
    /// <param name="length">The length of the serialized data.</param>
    /// <param name="callback">The serialization callback. It is called when the serialized object stream is accessed for the first time.</param>
    public CallbackRawDataEntry(T argument, Guid key, string name, string category, bool shareable, Guid? md5, bool md5able, bool isCompressable, int? length, RawDataSerializationCallback<T> callback)
      : base(key, name, category, isCompressable, md5)
    {
      Argument = argument;
      IsShareable = shareable;
      // A supplied md5 makes the entry hashable even when md5able is false.
      _MD5able = md5able || md5 != null;
      // The caller's length is stored as given and never checked against the callback output. Null
      // means unknown.
      Length = length;
      _SerializationCallback = callback;
    }


    /// <summary>
    /// The argument which is passed to the serialization callback {<see cref="_SerializationCallback"/>}.
    /// </summary>
    /// <value>The argument.</value>
    public T Argument { get; }

    /// <summary>
    /// Determines whether the raw data entry is shareable.
    /// </summary>
    /// <value><c>true</c> if the raw data entry is shareable; otherwise, <c>false</c>.</value>
    public bool IsShareable { get; }

    /// <summary>
    /// The <see cref="Argument"/> decides whether two dynamic raw data entries are shared.
    /// </summary>
    public override object DataReferenceKey { get { return Argument; } }

    /// <summary>
    /// The <see cref="Length"/> of the serialized object stream.
    /// </summary>
    public override int? Length { get; }


    /// <summary>
    /// Writes the serialized data of the raw data entry to the given stream.
    /// </summary>
    public override void WriteObjectTo(Stream stream)
    {
      ChunkedMemoryBuffer buffer = null;

      // The weak reference may already be collected. In that case Target is null and the callback
      // path below is used.
      if (_CachedBuffer != null)
        buffer = (ChunkedMemoryBuffer)_CachedBuffer.Target;

      // When no cached buffer is alive, the callback writes straight into the target stream and
      // nothing is cached. The callback can therefore run once per write, and it must give the
      // same bytes each time.
      if (buffer != null)
        buffer.WriteToStream(stream);
      else
        _SerializationCallback(stream, Argument);
    }

    /// <summary>
    /// Gets a seekable stream of the serialized object.
    /// </summary>
    public override Stream GetSerializedObjectStream()
    {
      ChunkedMemoryBuffer buffer = null;

      if (_CachedBuffer != null)
        buffer = (ChunkedMemoryBuffer)_CachedBuffer.Target;

      if (buffer == null)
      {
        // The callback writes into memory first so the caller gets a seekable stream and the
        // result can be cached.
        using (var stream = new ChunkedMemoryStream())
        {
          _SerializationCallback(stream, Argument);
          buffer = stream.ToBuffer();
        }
      }

      // A fresh weak reference is stored even on a cache hit. The garbage collector may reclaim
      // the buffer between calls, which forces the callback to run again.
      _CachedBuffer = new WeakReference(buffer);
      // Each caller gets its own stream over the shared buffer.
      return new ChunkedMemoryStream(buffer);
    }

    /// <summary>
    /// Gets the MD5 hash of the raw data entry. This will result in null if there is no MD5 hash and no raw data descriptor was passed during raw data entry construction.
    /// </summary>
    public override Guid? ComputeMD5()
    {
      // Without md5able, null is returned instead of serializing the data just to hash it.
      return _MD5able ? base.ComputeMD5() : null;
    }


    private readonly RawDataSerializationCallback<T> _SerializationCallback;
    /// <summary>
    /// The default of true applies to the first constructor, which takes no md5able flag.
    /// </summary>
    private readonly bool _MD5able = true;
  }
}
