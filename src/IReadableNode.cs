using System;
using System.Collections.Generic;
using Zenlelio.WELVIREL.Util.Assertions;


namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
	/// <summary>
	///     Provides member access and sub <see cref="IReadableNode" /> deserialization methods on nodes.
	/// </summary>
	public interface IReadableNode
	{
		/// <summary>
		///     Gets the version of the currently read <see cref="IReadableNode" />.
		/// </summary>
		/// <remarks>This is used for <see cref="IExtendedSerializable" />.</remarks>
		Version Version { get; }


		/// <summary>
		///     Gets the element name of the current node.
		/// </summary>
		string Name { get; }


		/// <summary>
		///     Gets the node's content.
		/// </summary>
		/// <remarks>Depending on the serialization format this is the tag content or a value attribute.</remarks>
		NodeData Content { get; }


		/// <summary>
		///     Gets a copy of all currently available attributes.
		/// </summary>
		NodeData[] Attributes { get; }


		/// <summary>
		/// The serialization context this node belongs to; XmlStreamNodeReader hands its own
		/// context to every node it builds, including the placeholder root of a document without
		/// elements.
		/// </summary>
		SerializationContext Context { get; }


		/// <summary>
		///     Gets a value indicating whether the <see cref="IReadableNode" /> has any subitems.
		/// </summary>
		bool IsEmpty { get; }


		/// <summary>
		///     Gets the hierarchy depth of the <see cref="IReadableNode" />.
		/// </summary>
		int Depth { get; }


		/// <summary>
		///     Copies the state of the readable node to a destination <see cref="IWritableNode" />.
		/// </summary>
		/// <param name="destination">The <see cref="IWritableNode" /> where the state of the readable node will be copied to.</param>
		void CopyTo([NotNull] IWritableNode destination);


		/// <summary>
		///     Returns the sub <see cref="IReadableNode" />s.
		/// </summary>
		IEnumerable<IReadableNode> ReadNodes();


		/// <summary>
		///     Gets an attribute by its name.
		/// </summary>
		/// <param name="name">The attribute key to identify the requested value.</param>
		/// <returns>Gets null if no attribute was found. Otherwise the <see cref="NodeData" /> is returned.</returns>
		NodeData? GetAttribute([NotNull] string name);


		/// <summary>
		///     Reads the raw data element to stream.
		/// </summary>
		/// <returns>A <see cref="RawDataEntry" /> stream of the raw data or null if no raw data is written.</returns>
		RawDataEntry ReadRawData();


		/// <summary>
		///     Reads the raw data using the given deserialization callback.
		/// </summary>
		/// <typeparam name="T">The type of the raw data object.</typeparam>
		/// <param name="callback">The deserializer.</param>
		/// <remarks>
		///     A raw data callback should always return a new instance of the raw data object. Do not share state,
		///     as this may cause threading issues. See <see cref="ResourceHandling.UseResourceTable" /> for managing
		///     raw data object sharing.
		/// </remarks>
		/// <exception cref="ArgumentNullException">callback</exception>
		T ReadRawData<T>([NotNull] RawDataDeserializationCallback<T> callback) where T : class;


		/// <summary>
		///     Reads the raw data using an automatically created deserialization callback by expecting the given object to be
		///     <see cref="ISerializable" />.
		/// </summary>
		/// <typeparam name="T">The type of the raw data object.</typeparam>
		/// <remarks>
		///     A raw data callback should always return a new instance of the raw data object. Do not share state,
		///     as this may cause threading issues. See <see cref="ResourceHandling.UseResourceTable" /> for managing
		///     raw data object sharing.
		/// </remarks>
		T ReadRawDataSerializable<T>() where T : class, ISerializable, new();


		/// <summary>Reads a resource.</summary>
		/// <typeparam name="T">The resource class.</typeparam>
		/// <returns>Gets the resource or null, if the resource is null.</returns>
		T ReadResource<T>();


		/// <summary>
		///     Reads a deferred node written by <see cref="IWritableNode.WriteDeferredNode" />.
		/// </summary>
		/// <returns>A new instance of <see cref="IReadableNode" /></returns>
		/// <remarks>
		///		The lifetime of the deferred node is restricted to the lifetime of this IReadableNode!
		/// </remarks>
		IReadableNode GetDeferredNode();
	}
}
