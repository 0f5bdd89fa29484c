using System;
using Zenlelio.WELVIREL.Util.Assertions;


namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
	/// <summary>
	///     Provides a resource serializer instance.
	/// </summary>
	public interface IResourceSerializer<T>
	{
		/// <summary>
		///     Called when the given resource instance gets serialized.
		/// </summary>
		/// <param name="node">The node the resource gets serialized into.</param>
		/// <param name="value">The resource to be serialized.</param>
		/// <exception cref="ArgumentNullException"><paramref name="node" /> is null.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="value" /> is null.</exception>
		/// <exception cref="ArgumentException">The serializer does not know the target type.</exception>
		void Serialize([NotNull] IWritableNode node,
		               [NotNull] T value);

		/// <summary>
		///     Called when a resource needs to get deserialized.
		/// </summary>
		/// <param name="node">The <see cref="IReadableNode" /> the instance needs to be read.</param>
		/// <returns>The deserialized object.</returns>
		/// <remarks>
		///     The given method is only called when the resource is serialized in the root <see cref="IWritableNode" /> using
		///     <see cref="ResourceHandling.EmbedResources" />.
		/// </remarks>
		[return: NotNull]
		T Deserialize([NotNull] IReadableNode node);
	}
}
