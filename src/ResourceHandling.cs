namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
	/// <summary>
	///     Specifies the resource serialization mode.
	/// </summary>
	public enum ResourceHandling
	{
		/// <summary>
		///     Resources are stored in a <see cref="IResourceSerializer{T}" /> mode that stored the resources in a global table.
		/// </summary>
		UseResourceTable,


		/// <summary>
		///     Resources are embedded into the currently written <see cref="IWritableNode" />.
		/// </summary>
		EmbedResources
	}
}
