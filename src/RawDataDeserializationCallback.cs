using System.IO;


namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
	/// <summary>
	///     Defines a method that creates and deserializes a raw data instance from a given Stream.
	/// </summary>
	/// <typeparam name="T">The type of the deserialized object.</typeparam>
	/// <param name="entry">The <see cref="RawDataEntry" /> stream of the serialized raw data.</param>
	public delegate T RawDataDeserializationCallback<out T>(RawDataEntry entry);


	/// <summary>
	///     Defines a method that serializes a raw data.
	/// </summary>
	/// <typeparam name="T">The type of the raw data object.</typeparam>
	/// <param name="stream">The <see cref="Stream" /> of the raw data to serialize.</param>
	/// <param name="obj">The raw data object to serialize.</param>
	/// <remarks>You should not keep any references to the given stream instance after calling back.</remarks>
	public delegate void RawDataSerializationCallback<in T>(Stream stream, T obj);
}
