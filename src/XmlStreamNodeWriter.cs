/*
 * Writes nodes as UTF-8 XML to a stream: the constructor opens the document, PushNode/PopNode
 * bracket elements, and Dispose closes the document and flushes. String values with leading or
 * trailing whitespace get xml:space="preserve".
 */
using System;
using System.IO;
using System.Text;
using System.Xml;


namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
	internal class XmlStreamNodeWriter : INodeWriter
	{
		private readonly XmlWriter _XmlWriter;


		public XmlStreamNodeWriter(Stream stream,
		                           bool formatted = false)
		{

			// Output is indented only when formatted is true.
			_XmlWriter = new XmlTextWriter(stream, Encoding.UTF8)
			             {
				             Formatting = formatted ? Formatting.Indented : Formatting.None
			             };

			_XmlWriter.WriteStartDocument();
		}


		public void PushNode(string name)
		{
			_XmlWriter.WriteStartElement(name);
		}


		public void PopNode()
		{
			_XmlWriter.WriteEndElement();
		}


		public void WriteElement(NodeData data)
		{
			var value = data.GetStringValue();

			if (data.DataType == NodeDataType.String &&
			    !string.IsNullOrEmpty(value))
			{
				// Only the first and last characters are checked; e.g. " a" or "a\t" get
				// xml:space, "a b" does not.
				if (char.IsWhiteSpace(value[0]) ||
				    char.IsWhiteSpace(value[value.Length - 1]))
				{
					_XmlWriter.WriteStartElement(data.Name);
					_XmlWriter.WriteAttributeString("xml", "space", "http://www.w3.org/XML/1998/namespace", "preserve");
					_XmlWriter.WriteString(value);
					_XmlWriter.WriteEndElement();

					return;
				}
			}

			_XmlWriter.WriteElementString(data.Name, value);
		}


		public void WriteAttribute(NodeData data)
		{
			_XmlWriter.WriteAttributeString(data.Name, data.GetStringValue());
		}


		public void WriteContent(NodeData data)
		{
			// A null value writes nothing, leaving the current element without text.
			if (data.Value == null)
			{
				return;
			}

			var value = data.GetStringValue();
			if (value == null)
			{
				return;
			}

			if (data.DataType == NodeDataType.String &&
			    !string.IsNullOrEmpty(value))
			{
				if (char.IsWhiteSpace(value[0]) ||
				    char.IsWhiteSpace(value[value.Length - 1]))
				{
					// Must precede WriteString, since attributes cannot follow text in the open
					// element.
					_XmlWriter.WriteAttributeString("xml", "space", "http://www.w3.org/XML/1998/namespace", "preserve");
				}
			}

			_XmlWriter.WriteString(value);
		}


		/// <summary>
		/// WriteEndDocument closes any still-open elements; the stream itself is not closed here.
		/// </summary>
		public void Dispose()
		{
			_XmlWriter.WriteEndDocument();
			_XmlWriter.Flush();
		}
	}
}
