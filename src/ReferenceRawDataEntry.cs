using System;
using System.IO;

using Zenlelio.WELVIREL.PiWeb.Common.IO;
using Zenlelio.WELVIREL.PiWeb.Common.Security.Cryptography;
using Zenlelio.WELVIREL.PiWeb.Serialization.Xml;


// ReSharper disable once CheckNamespace
namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
  /// <summary>
  /// Raw data entry whose content will be read from another raw data entry.
  /// </summary>
  public class ReferenceRawDataEntry : RawDataEntry
  {
    /// <summary>
    /// Create a raw data entry pointing to a referral raw data entry.
    /// </summary>
    /// <param name="key">The key of the raw data entry.</param>
    /// <param name="referral">The referral raw data entry.</param>
    public ReferenceRawDataEntry(Guid key, RawDataEntry referral)
      : base(key, referral.Name, referral.Category, referral.IsCompressable)
    {
      // Name, category and compressibility are read from the referral before this body runs, so a
      // null referral throws at that point. No md5 goes to the base; MaybeMD5 is forwarded
      // instead.
      Referral = referral;
    }


    /// <summary>
    /// Gets the referral raw data entry.
    /// </summary>
    public RawDataEntry Referral { get; }

    /// <summary>
    /// The referral raw data entry {<see cref="Referral"/>} decides whether two objects are the same.
    /// </summary>
    public override object DataReferenceKey { get { return Referral.DataReferenceKey; } }


    /// <summary>
    /// The referral raw data entry {<see cref="Referral"/>} which has an already computed MD5 hash.
    /// </summary>
    public override Guid? MaybeMD5 { get { return Referral.MaybeMD5; } }

    /// <summary>
    /// The referral raw data entry {<see cref="Referral"/>} which keeps the length of the serialized object stream.
    /// </summary>
    public override int? Length { get { return Referral.Length; } }


    /// <summary>
    /// Gets the serialized object stream of the referral raw data entry.
    /// </summary>
    /// <return>Stream The stream with the serialized data.</return>
    public override Stream GetSerializedObjectStream()
    {
      // Only the key belongs to this entry. Content, length, hash and DataReferenceKey all come
      // from the referral, so both entries count as the same data.
      return Referral.GetSerializedObjectStream();
    }

    /// <summary>
    /// Gets the serialized object buffer of the referral raw data entry.
    /// </summary>
    public override HashedMemoryBuffer GetSerializedObjectBuffer()
    {
      // The referral's buffer is returned unchanged, so this entry shares its instance.
      return Referral.GetSerializedObjectBuffer();
    }

    /// <summary>
    /// Gets the MD5 hash of the referral raw data entry's content.
    /// </summary>
    public override Guid? ComputeMD5()
    {
      // The hash is computed by the referral, including its rule for returning null.
      return Referral.ComputeMD5();
    }
  }
}
