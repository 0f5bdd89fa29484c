using System;
using System.Xml.Serialization;
using Zenlelio.WELVIREL.Util.Assertions;


namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
	/// <summary>
	///     The XML serializer repository, which is used to retrieve XML serializers to serialize large amounts of serializable
	///     classes.
	/// </summary>
	public static class XmlSerializerRepository
	{
		/// <summary>
		///     Returns the <see cref="XmlSerializer" /> for a given type.
		/// </summary>
		/// <param name="type">The <see cref="Type" /> the returned serializer should serialize.</param>
		/// <param name="defaultNamespace">The default namespace of the returned serializer.</param>
		/// <returns>The <see cref="XmlSerializer" /> for the given type.</returns>
		public static XmlSerializer GetXmlSerializer(Type type,
		                                             string defaultNamespace = null)
		{
			// A null type throws here instead of being passed on to the XmlSerializer constructor.
			if (type == null)
			{
				throw new ArgumentNullException(nameof(type));
			}


			// A new serializer is built on every call. .NET caches the generated assembly for the
			// (Type, string) constructor, so repeated calls load no further assemblies.
			return new XmlSerializer(type, defaultNamespace);
		}
	}
}
