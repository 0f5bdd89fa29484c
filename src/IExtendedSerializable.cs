using System;


namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
	/// <summary>
	///     Extends <see cref="ISerializable" /> by providing version and additional execution context information about the
	///     serialized class.
	/// </summary>
	public interface IExtendedSerializable : ISerializable
	{
		/// <summary>
		///     Gets invoked just before deserialization begins.
		/// </summary>
		/// <param name="version">The serialization version of the <see cref="IReadableNode" />.</param>
		/// <remarks>The given version corresponds to <see cref="IReadableNode.Version" />.</remarks>
		void BeginDeserialization(Version version);


		/// <summary>
		///     Gets invoked after the deserialization finished.
		/// </summary>
		/// <param name="version">The serialization version of the <see cref="IReadableNode" />.</param>
		/// <remarks>The given version corresponds to <see cref="IReadableNode.Version" />.</remarks>
		void EndDeserialization(Version version);
	}
}
