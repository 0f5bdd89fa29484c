using System;
using Zenlelio.WELVIREL.Util.Assertions;


namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
	/// <summary>
	///     Helper methods for <see cref="IWritableNode" />.
	/// </summary>
	public static class WritableNodeExtensions
	{
		/// <summary>
		///     Writes the given string as node content.
		/// </summary>
		/// <param name="node">The <see cref="IWritableNode" /> to be written to.</param>
		/// <param name="value">The string to be written.</param>
		public static void WriteString(this IWritableNode node, string value)
		{
			// Content has no name of its own, so the name is left empty. XmlStreamNodeWriter
			// writes nothing when the data's value is null, and may add xml:space as an attribute
			// first, so content must come before any child element is written.
			node.WriteContent(NodeData.Create(string.Empty, value));
		}


		/// <summary>
		///     Writes the given boolean element to the target <see cref="IWritableNode" />.
		/// </summary>
		/// <param name="node">The <see cref="IWritableNode" /> to be written to.</param>
		/// <param name="name">The element to be added to the <see cref="IWritableNode" />.</param>
		/// <param name="value">The value to be written using the invariant string representation.</param>
		public static void WriteBooleanElement(this IWritableNode node, string name, bool value)
		{
			// Each of these helpers picks the NodeData.Create overload by the static type of the
			// value, so the declared parameter type decides how the value is turned into text.
			node.WriteElement(NodeData.Create(name, value));
		}

		/// <summary>
		///     Writes the given double value element to the target <see cref="IWritableNode" />.
		/// </summary>
		/// <param name="node">The <see cref="IWritableNode" /> to be written to.</param>
		/// <param name="name">The element to be added to the <see cref="IWritableNode" />.</param>
		/// <param name="value">The value to be written using the invariant string representation.</param>
		public static void WriteDoubleElement(this IWritableNode node, string name, double value)
		{
			node.WriteElement(NodeData.Create(name, value));
		}

		/// <summary>
		///     Writes the given int element to the target <see cref="IWritableNode" />.
		/// </summary>
		/// <param name="node">The <see cref="IWritableNode" /> to be written to.</param>
		/// <param name="name">The element to be added to the <see cref="IWritableNode" />.</param>
		/// <param name="value">The value to be written using the invariant string representation.</param>
		public static void WriteIntegerElement(this IWritableNode node, string name, int value)
		{
			node.WriteElement(NodeData.Create(name, value));
		}

		/// <summary>
		///     Writes the given string element to the target <see cref="IWritableNode" />.
		/// </summary>
		/// <param name="node">The <see cref="IWritableNode" /> to be written to.</param>
		/// <param name="name">The element to be added to the <see cref="IWritableNode" />.</param>
		/// <param name="value">The value to be written using the invariant string representation.</param>
		public static void WriteStringElement(this IWritableNode node, string name, string value)
		{
			// If the resulting data type is String and the value starts or ends with whitespace,
			// XmlStreamNodeWriter marks the element xml:space="preserve". A value such as " a" or
			// "  " then survives the reader, which drops whitespace it considers insignificant.
			node.WriteElement(NodeData.Create(name, value));
		}

		/// <summary>
		///     Writes the given Guid element to the target <see cref="IWritableNode" />.
		/// </summary>
		/// <param name="node">The <see cref="IWritableNode" /> to be written to.</param>
		/// <param name="name">The element to be added to the <see cref="IWritableNode" />.</param>
		/// <param name="value">The value to be written using the invariant string representation.</param>
		public static void WriteGuidElement(this IWritableNode node, string name, Guid value)
		{
			node.WriteElement(NodeData.Create(name, value));
		}

		/// <summary>
		///     Writes the given enum element to the target <see cref="IWritableNode" />.
		/// </summary>
		/// <typeparam name="T">The type of the enum to be written.</typeparam>
		/// <param name="node">The <see cref="IWritableNode" /> to be written to.</param>
		/// <param name="name">The element to be added to the <see cref="IWritableNode" />.</param>
		/// <param name="value">The value to be written.</param>
		public static void WriteEnumElement<T>(this IWritableNode node, string name, T value)
			where T : Enum
		{
			// The explicit type argument keeps the call on the generic enum overload rather than
			// one taking a plain value.
			node.WriteElement(NodeData.Create<T>(name, value));
		}

		/// <summary>
		///     Writes the given DateTime element to the target <see cref="IWritableNode" />.
		/// </summary>
		/// <param name="node">The <see cref="IWritableNode" /> to be written to.</param>
		/// <param name="name">The element to be added to the <see cref="IWritableNode" />.</param>
		/// <param name="value">The value to be written using the invariant string representation.</param>
		public static void WriteDateTimeElement(this IWritableNode node, string name, DateTime value)
		{
			node.WriteElement(NodeData.Create(name, value));
		}

		/// <summary>
		///     Writes the given serializable value element to the target <see cref="IWritableNode" />.
		/// </summary>
		/// <param name="node">The <see cref="IWritableNode" /> to be written to.</param>
		/// <param name="name">The element to be added to the <see cref="IWritableNode" />.</param>
		/// <param name="value">The value to be written by calling the <see cref="ISerializableValue.ToInvariantString" /> method.</param>
		public static void WriteSerializableElement<T>(this IWritableNode node,
		                                               string name,
		                                               T value)
			where T : ISerializableValue
		{
			// The cast binds the call to the Create overload taking ISerializableValue; for a
			// value-type T it also boxes the value.
			node.WriteElement(NodeData.Create(name, (ISerializableValue)value));
		}

		/// <summary>
		///     Writes the given attribute to the target <see cref="IWritableNode" />.
		/// </summary>
		/// <param name="node">The <see cref="IWritableNode" /> to be written to.</param>
		/// <param name="name">The attribute to be added to the <see cref="IWritableNode" />.</param>
		/// <param name="invariantStringValue">The value to be written using the invariant string representation.</param>
		public static void WriteInvariantAttribute(this IWritableNode node,
		                                           string name,
		                                           string invariantStringValue)
		{
			// The string is stored as given, with no conversion, so it must already be in
			// invariant form. The reader builds every attribute through CreateInvariantAttribute,
			// so this mirrors what is read back.
			node.WriteAttribute(NodeData.CreateInvariantAttribute(name, invariantStringValue));
		}

		/// <summary>
		///     Writes the given boolean attribute to the target <see cref="IWritableNode" />.
		/// </summary>
		/// <param name="node">The <see cref="IWritableNode" /> to be written to.</param>
		/// <param name="name">The attribute to be added to the <see cref="IWritableNode" />.</param>
		/// <param name="value">The value to be written using the invariant string representation.</param>
		public static void WriteBooleanAttribute(this IWritableNode node, string name, bool value)
		{
			// Attributes must be written right after PushNode and before any element or content of
			// that node, because XmlWriter accepts attributes only while the start tag is still
			// open.
			node.WriteAttribute(NodeData.Create(name, value));
		}

		/// <summary>
		///     Writes the given double attribute to the target <see cref="IWritableNode" />.
		/// </summary>
		/// <param name="node">The <see cref="IWritableNode" /> to be written to.</param>
		/// <param name="name">The attribute to be added to the <see cref="IWritableNode" />.</param>
		/// <param name="value">The value to be written using the invariant string representation.</param>
		public static void WriteDoubleAttribute(this IWritableNode node, string name, double value)
		{
			node.WriteAttribute(NodeData.Create(name, value));
		}

		/// <summary>
		///     Writes the given int attribute to the target <see cref="IWritableNode" />.
		/// </summary>
		/// <param name="node">The <see cref="IWritableNode" /> to be written to.</param>
		/// <param name="name">The attribute to be added to the <see cref="IWritableNode" />.</param>
		/// <param name="value">The value to be written using the invariant string representation.</param>
		public static void WriteIntegerAttribute(this IWritableNode node, string name, int value)
		{
			node.WriteAttribute(NodeData.Create(name, value));
		}

		/// <summary>
		///     Writes the given string attribute to the target <see cref="IWritableNode" />.
		/// </summary>
		/// <param name="node">The <see cref="IWritableNode" /> to be written to.</param>
		/// <param name="name">The attribute to be added to the <see cref="IWritableNode" />.</param>
		/// <param name="value">The value to be written using the invariant string representation.</param>
		public static void WriteStringAttribute(this IWritableNode node, string name, string value)
		{
			node.WriteAttribute(NodeData.Create(name, value));
		}

		/// <summary>
		///     Writes the given Guid attribute to the target <see cref="IWritableNode" />.
		/// </summary>
		/// <param name="node">The <see cref="IWritableNode" /> to be written to.</param>
		/// <param name="name">The attribute to be added to the <see cref="IWritableNode" />.</param>
		/// <param name="value">The value to be written using the invariant string representation.</param>
		public static void WriteGuidAttribute(this IWritableNode node, string name, Guid value)
		{
			node.WriteAttribute(NodeData.Create(name, value));
		}

		/// <summary>
		///     Writes the given enum attribute to the target <see cref="IWritableNode" />.
		/// </summary>
		/// <typeparam name="T">The type of the enum to be written.</typeparam>
		/// <param name="node">The <see cref="IWritableNode" /> to be written to.</param>
		/// <param name="name">The attribute to be added to the <see cref="IWritableNode" />.</param>
		/// <param name="value">The value to be written.</param>
		public static void WriteEnumAttribute<T>(this IWritableNode node, string name, T value)
			where T : Enum
		{
			node.WriteAttribute(NodeData.Create<T>(name, value));
		}

		/// <summary>
		///     Writes the given DateTime attribute to the target <see cref="IWritableNode" />.
		/// </summary>
		/// <param name="node">The <see cref="IWritableNode" /> to be written to.</param>
		/// <param name="name">The attribute to be added to the <see cref="IWritableNode" />.</param>
		/// <param name="value">The value to be written using the invariant string representation.</param>
		public static void WriteDateTimeAttribute(this IWritableNode node, string name, DateTime value)
		{
			node.WriteAttribute(NodeData.Create(name, value));
		}

		/// <summary>
		///     Writes the given serializable value attribute to the target <see cref="IWritableNode" />.
		/// </summary>
		/// <param name="node">The <see cref="IWritableNode" /> to be written to.</param>
		/// <param name="name">The attribute to be added to the <see cref="IWritableNode" />.</param>
		/// <param name="value">The value to be written by calling the <see cref="ISerializableValue.ToInvariantString" /> method.</param>
		public static void WriteSerializableAttribute<T>(this IWritableNode node,
		                                                 string name,
		                                                 T value)
			where T : ISerializableValue
		{
			node.WriteAttribute(NodeData.Create(name, (ISerializableValue)value));
		}

		/// <summary>
		///     Writes a Type attribute.
		/// </summary>
		/// <param name="node">The <see cref="IWritableNode" /> to be written to.</param>
		/// <param name="o">The type of the object, represented in the string attribute value.</param>
		public static void WriteTypeInfo(this IWritableNode node, object o)
		{
			// Writes the runtime type, not the declared one: an object held in a base-class
			// variable is written as its derived type. A null object throws NullReferenceException
			// here.
			WriteTypeInfo(node, o.GetType());
		}

		/// <summary>
		///     Writes a Type attribute.
		/// </summary>
		/// <param name="node">The <see cref="IWritableNode" /> to be written to.</param>
		public static void WriteTypeInfo(this IWritableNode node, [NotNull] Type type)
		{
			// The attribute name is fixed, so at most one type attribute fits on a node, and
			// reading it back means looking up "Type".
			node.WriteAttribute(NodeData.Create("Type", type));
		}
	}
}
