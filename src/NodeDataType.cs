/*
 * Value kinds for NodeData; the XML writer checks String to preserve edge whitespace.
 */
using System;


namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
	internal enum NodeDataType
	{
		InvariantAttribute,
		InvariantElement,
		String,
		Integer,
		Double,
		DateTime,
		Boolean,
		Guid,
		Type,
		Enum,
		Serializable
	}
}
