namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
	/// <summary>
	///     Represents a serialization-type-safe serializable object.
	/// </summary>
	public interface ISerializable
	{
		/// <summary>
		///     Serializes the current object to the given target <see cref="IWritableNode" />.
		/// </summary>
		/// <param name="node">The <see cref="IWritableNode" /> where the object should be serialized to.</param>
		void Serialize(IWritableNode node);


		/// <summary>
		///     Reads the object from an <see cref="IReadableNode" />.
		/// </summary>
		/// <param name="node">The <see cref="IReadableNode" />.</param>
		/// <returns>true, if the object creation was succesful; Otherwise false.</returns>
		/// <remarks>
		///     It is recommended that you check the state of your object after calling the <see cref="IReadableNode" /> in
		///     order to verify that the object was deserialized successfully.
		///
		///     Some classes can be marked as <see cref="IExtendedSerializable"/>
		///     to receive begin/end events.
		/// </remarks>
		bool Deserialize(IReadableNode node);
	}
}
