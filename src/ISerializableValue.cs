namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
	/// <summary>
	///     Represents a serialization-type-safe serializable object.
	/// </summary>
	public interface ISerializableValue
	{
		/// <summary>
		///     Parses an invariant string value.
		/// </summary>
		/// <param name="value">The string value.</param>
		/// <exception cref="FormatException">The value was not in a valid format.</exception>
		void ParseInvariantString(string value);


		/// <summary>
		///     Gets the value in an invariant string representation.
		/// </summary>
		/// <returns>The invariant string.</returns>
		string ToInvariantString();
	}
}
