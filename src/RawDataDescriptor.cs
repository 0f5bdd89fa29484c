using System;
using System.Collections.Generic;

using Zenlelio.WELVIREL.PiWeb.Serialization.Xml;


// ReSharper disable once CheckNamespace
namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
  /// <summary>
  /// Describes a raw data entry.
  /// </summary>
  public class RawDataDescriptor<T>
  {
    /// <summary>
    /// Creates an empty raw data descriptor.
    /// </summary>
    public RawDataDescriptor()
    {
    }

    /// <summary>
    /// Creates a raw data descriptor with given name.
    /// </summary>
    public RawDataDescriptor(string name)
    {
      // Only the name is set. IsSharable, IsCompressable and CanComputeMd5 stay false, and
      // Comparer stays null. The fields are public, so callers can still change them afterwards.
      Name = name;
    }

    /// <summary>
    /// Creates a raw data descriptor with given name and comparer which implies <see cref="IsSharable"/> = true.
    /// </summary>
    public RawDataDescriptor(string name, IEqualityComparer<T> comparer)
    {
      // The comparer decides which arguments count as equal, so two entries from the same callback
      // can share one serialized object.
      Name = name;
      Comparer = comparer;
      // This is the only constructor that turns on sharing. Sharing without a comparer is
      // documented as ignored, which is why the two are set together.
      IsSharable = true;
    }


    /// <summary>
    /// User defined name of the data object. This Name can not be used to
    /// load the object as it is only a descriptor and not an id itself.
    /// </summary>
    public string Name;

    /// <summary>
    /// Specifies whether the raw data object is sharable. Several raw data entries can
    /// point to the same raw data object (with the same name). This can be used to increase
    /// performance and decrease memory and file space.
    /// 
    /// To check whether a raw data should be shared the Comparer will be used. If no comparer
    /// is set the IsSharable property will be ignored.
    /// </summary>
    public bool IsSharable;

    /// <summary>
    /// Specifies whether the raw data object is compressable. If set to <c>true</c> the content
    /// of the data object will be compressed to save storage.
    /// </summary>
    public bool IsCompressable;

    /// <summary>
    /// Specifies whether the <see cref="RawDataEntry"/> can compute the MD5 hash based on the serialized
    /// data (<see cref="RawDataEntry.GetSerializedObjectStream"/>). This lets the external backend
    /// to skip serialization when the values already contains an MD5 hash.
    /// 
    /// This property is ignored if <see cref="Md5"/> is set.
    /// </summary>
    public bool CanComputeMd5;

    /// <summary>
    /// Give the raw data entry an existing MD5 hash.
    /// This lets the external backend to skip serialization when the values already contains an MD5 hash
    /// </summary>
    public Guid? Md5;

    /// <summary>
    /// Contains the length of the serialized data. Using this property the external backend can
    /// determine whether the xml should be written in buffered memory or directly in the stream.
    /// </summary>
    public int? Length;

    /// <summary>
    /// Contains the category (aka. PiWeb.DataType) of the object.
    /// </summary>
    public string Category;

    /// <summary>
    /// User defined comparer function. This compares the type T and decides whether
    /// two raw data entries (which are serialized by the same callback) can share the
    /// serialized data or not.
    /// 
    /// This property is ignored if <see cref="IsSharable"/> is set to false.
    /// </summary>
    public IEqualityComparer<T> Comparer;
  }
}
