using System;
using System.Collections.Generic;
using Zenlelio.WELVIREL.Util.Assertions;


namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
	/// <summary>
	///     Provides access to <see cref="ISerializable" /> value serialization methods.
	/// </summary>
	public interface IWritableNode : IDisposable
	{
		/// <summary>
		///     Pushes the XML node with a given name.
		/// </summary>
		/// <param name="name">The name of the new XML node.</param>
		void PushNode(string name);


		/// <summary>
		///     Pops the current XML node.
		/// </summary>
		/// <remarks>
		///     For each <see cref="PushNode" /> a <see cref="PopNode" /> is called. Not doing this right will result
		///     in undefined serialization states. This is the caller's responsibility.
		/// </remarks>
		void PopNode();


		/// <summary>
		///     Writes an element.
		/// </summary>
		/// <param name="data">The element data entry.</param>
		void WriteElement(NodeData data);


		/// <summary>
		///     Writes an attribute.
		/// </summary>
		/// <param name="data">The data to be written as attribute.</param>
		void WriteAttribute(NodeData data);


		/// <summary>
		///     Writes content.
		/// </summary>
		/// <param name="data">The data to be written as content.</param>
		void WriteContent(NodeData data);


		/// <summary>
		///     Writes raw data.
		/// </summary>
		/// <typeparam name="T">The type of the describing data object.</typeparam>
		/// <param name="obj">The data to be written.</param>
		/// <param name="callback">
		///     A delegate to invoke when serializing raw data; Or null, if no serialization of the raw data
		///     should be done.
		/// </param>
		/// <param name="descriptor">A descriptor instance creating the node's attributes.</param>
		/// <exception cref="ArgumentNullException"><paramref name="descriptor" /> is null.</exception>
		void WriteRawData<T>(T obj,
		                     RawDataSerializationCallback<T> callback,
		                     RawDataDescriptor<T> descriptor);


		/// <summary>
		///     Writes raw data.
		/// </summary>
		/// <param name="name">The name and key by which the raw data will be identified in the serialized file.</param>
		/// <param name="data">The raw data.</param>
		void WriteRawData(string name, byte[] data);


		/// <summary>
		///     Writes raw data.
		/// </summary>
		/// <typeparam name="T">The type of the raw data object.</typeparam>
		/// <param name="obj">The data object.</param>
		/// <param name="name">The name and key by which the raw data will be identified in the serialized file.</param>
		/// <param name="shareable">
		///     If true, multiple serialized byte arrays may share the same internal state by storing the
		///     state in a resource table.
		/// </param>
		/// <param name="callback">
		///     A delegate to invoke when serializing raw data; Or null, if no serialization of the raw data
		///     should be done.
		/// </param>
		/// <param name="isCompressable">true, if the raw data should be compressed using GZip.</param>
		/// <param name="md5">
		///     The MD5 hash of the raw data to be stored. The hash is used when sharing, since calculating
		///     the hash of a big blob is running in O(n).
		/// </param>
		/// <param name="md5able">
		///     If true, the MD5 hash used for sharing will be calculated over the data. You will not need this
		///     when  used over <see cref="SerializationExtensions" />, as the MD5 hash will be stored.
		/// </param>
		/// <param name="length">The length of the raw data.</param>
		/// <param name="comparer">
		///     The comparer used to detect raw data objects that can share the same internal state.
		/// </param>
		/// <exception cref="ArgumentNullException"><paramref name="obj" /> is null.</exception>
		void WriteRawData<T>([NotNull] T obj,
		                     string name,
		                     bool shareable,
		                     RawDataSerializationCallback<T> callback,
		                     bool isCompressable = true,
		                     Guid? md5 = null,
		                     bool md5able = false,
		                     int? length = null,
		                     IEqualityComparer<T> comparer = null);


		/// <summary>
		///     Writes a deferred node.
		/// </summary>
		/// <param name="name">The name of the node.</param>
		/// <param name="deferredNode">The action which contains your writing logic.</param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="deferredNode" /> is null.
		/// </exception>
		/// <remarks>
		///     A deferred node is read using the same serializer as the actual node.
		///		The lifetime of the deferred node is restricted to the reader's lifetime!
		/// </remarks>
		void WriteDeferredNode(string name, [NotNull] Action<IWritableNode> deferredNode);


		/// <summary>
		///     Writes a resource.
		/// </summary>
		/// <typeparam name="T">The resource class.</typeparam>
		/// <param name="resource">The resource to be saved.</param>
		/// <exception cref="InvalidOperationException">
		///     You cannot write a resource of the given type, since no serializer is known.
		/// </exception>
		/// <remarks>
		///     The actual resource serializer must be registered using the <see cref="SerializerRepository" />.
		/// </remarks>
		void WriteResource<T>(T resource);
	}
}
