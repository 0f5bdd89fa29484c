using System;
using System.IO;

using Zenlelio.WELVIREL.PiWeb.Common.IO;
using Zenlelio.WELVIREL.PiWeb.Serialization.Xml;


// ReSharper disable once CheckNamespace
namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
  /// <summary>
  /// Raw data entry the content of which is stored in a static buffer.
  /// </summary>
  public class BufferRawDataEntry : RawDataEntry
  {
    /// <summary>
    /// Constructs a raw data entry of a static buffer.
    /// </summary>
    /// <param name="key">The key of the raw data entry.</param>
    /// <param name="name">The name of the raw data entry.</param>
    /// <param name="category">The category of the raw data entry.</param>
    /// <param name="data">The data of the raw data entry.</param>
    /// <param name="isCompressable">Indicates whether the raw data entry can be compressed.</param>
    /// <param name="md5">The already computed MD5 hash.</param>
    public BufferRawDataEntry(Guid key, string name, string category, byte[] data, bool isCompressable = true, Guid? md5 = null)
      : base(key, name, category, isCompressable, md5)
    {
      // The same md5 goes to the base entry and to the buffer wrapper, so both carry one
      // precomputed hash, or none when md5 is null.
      Data = new HashedMemoryBuffer(new ChunkedMemoryBuffer(data), md5);
    }

    /// <summary>
    /// Constructs a raw data entry of a static buffer.
    /// </summary>
    /// <param name="key">The key of the raw data entry.</param>
    /// <param name="name">The name of the raw data entry.</param>
    /// <param name="category">The category of the raw data entry.</param>
    /// <param name="data">The data of the raw data entry.</param>
    /// <param name="isCompressable">Indicates whether the raw data entry can be compressed.</param>
    /// <param name="md5">The already computed MD5 hash.</param>
    public BufferRawDataEntry(Guid key, string name, string category, HashedMemoryBuffer data, bool isCompressable = true, Guid? md5 = null)
      : base(key, name, category, isCompressable, md5)
    {
      // The buffer is stored as given. The md5 argument reaches only the base, and nothing here
      // compares it with the buffer's own hash.
      Data = data;
    }


    /// <summary>
    /// The static data {<see cref="Data"/>} decides whether two objects are the same.
    /// </summary>
    public override object DataReferenceKey { get { return Data; } }


    /// <summary>
    /// The length of the static data in bytes.
    /// </summary>
    public override int? Length { get { return (int)Data.Length; } }


    /// <summary>
    /// The static data.
    /// </summary>
    public HashedMemoryBuffer Data { get; }


    /// <summary>
    /// Gets a stream over the static data.
    /// </summary>
    /// <return>Stream The stream with the static data.</return>
    public override Stream GetSerializedObjectStream()
    {
      // A new stream is built over the stored buffer on every call. No serialization runs, because
      // the content already exists.
      return Data.Buffer.ToStream();
    }

    /// <summary>
    /// Return the serialized stream as a buffer object.
    /// </summary>
    /// <return>HashedMemoryBuffer The memory buffer.</return>
    public override HashedMemoryBuffer GetSerializedObjectBuffer()
    {
      // This returns the stored instance itself, which is also the DataReferenceKey, so callers
      // share one buffer with this entry.
      return Data;
    }
  }
}
