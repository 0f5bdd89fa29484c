using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Zenlelio.WELVIREL.Util.Assertions;


namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
	/// <summary>
	/// Parses the whole document into an InMemoryNode tree inside the constructor, so RootNode is
	/// complete once construction returns.
	/// </summary>
	internal class XmlStreamNodeReader
	{
		private static readonly NodeData[] EmptyNodeData = new NodeData[0];

		/// <summary>
		/// One name table per thread, so readers on different threads never share it; interned
		/// strings stay alive as long as the thread does.
		/// </summary>
		[ThreadStatic] private static XmlNameTable? _NameTable;

		private readonly XmlReader _XmlReader;


		private XmlStreamNodeReader([NotNull] XmlReader xmlReader,
		                            [NotNull] SerializationContext context)
		{
			_XmlReader = xmlReader ?? throw new ArgumentNullException(nameof(xmlReader));
			Context = context ?? throw new ArgumentNullException(nameof(context));


			var rootNode = MoveToDocumentRoot();

			ReadAllNodes(rootNode);

			RootNode = rootNode;
		}


		public XmlStreamNodeReader(string xmlFragment,
		                           SerializationContext context)
			: this(XmlReader.Create(new StringReader(xmlFragment), CreateXmlReaderSettings()), context) { }


		public XmlStreamNodeReader(Stream stream,
		                           SerializationContext context)
			: this(XmlReader.Create(stream, CreateXmlReaderSettings()), context) { }


		internal SerializationContext Context { get; }

		private static XmlNameTable NameTable => _NameTable ??= new NameTable();

		public IReadableNode RootNode { get; }


		private static XmlReaderSettings CreateXmlReaderSettings()
		{
			// CloseInput is false, so the caller keeps ownership of the stream. With
			// CheckCharacters off, characters outside the XML range are not rejected.
			return new XmlReaderSettings
			       {
				       CloseInput = false,
				       CheckCharacters = false,
				       IgnoreComments = true,
				       IgnoreWhitespace = true,
				       IgnoreProcessingInstructions = true,
				       NameTable = NameTable
			       };
		}


		private InMemoryNode MoveToDocumentRoot()
		{
			// Skips the declaration and other leading nodes. If no element exists, ReadCurrent
			// returns an "Empty" node marked empty, so no children are read.
			while (_XmlReader.NodeType != XmlNodeType.Element)
			{
				if (!_XmlReader.Read())
				{
					break;
				}
			}

			return ReadCurrent();
		}


		private void ReadAllNodes(InMemoryNode currentNode)
		{
			foreach (var node in ReadNodes(currentNode))
			{
				currentNode.AddChildNode(node);

				// Recursing before ReadNodes advances is required, since both share one reader
				// position; the recursive call consumes all of a child's descendants first.
				ReadAllNodes(node);
			}
		}


		private IEnumerable<InMemoryNode> ReadNodes(InMemoryNode node)
		{
			// An empty element has no end tag, so scanning for one would run into its siblings.
			if (string.IsNullOrEmpty(node.Name) || node.IsEmpty)
			{
				yield break;
			}

			var stopTagName = node.Name;
			var stopTagLevel = node.Depth;
			var resultTagLevel = stopTagLevel + 1;
			while (ReadNext(stopTagName, stopTagLevel, out var readNode))
			{
				if (readNode.Depth < stopTagLevel)
				{
					yield break;
				}

				if (readNode.Depth == resultTagLevel)
				{
					yield return readNode;
				}
			}
		}


		private InMemoryNode ReadCurrent()
		{
			if (_XmlReader.NodeType != XmlNodeType.Element)
			{
				return new InMemoryNode(NodeData.CreateEmptyElement("Empty"),
				                        null,
				                        _XmlReader.Depth,
				                        true,
				                        Context);
			}

			var localName = _XmlReader.LocalName;
			var isEmptyElement = _XmlReader.IsEmptyElement;
			var depth = _XmlReader.Depth;
			var nodeData = ReadAttributes();
			var content = string.Empty;

			// Moves past the start tag; for an empty element this already lands on the next
			// sibling or parent end tag.
			_XmlReader.Read();
			if (_XmlReader.NodeType == XmlNodeType.Text || _XmlReader.NodeType == XmlNodeType.SignificantWhitespace)
			{
				content = InternStringValue(_XmlReader.Value);
				_XmlReader.Read();
			}

			return new InMemoryNode(NodeData.CreateInvariantElement(localName, content),
			                        nodeData,
			                        depth,
			                        isEmptyElement,
			                        Context);
		}


		private NodeData[] ReadAttributes()
		{
			if (!_XmlReader.MoveToFirstAttribute())
			{
				return EmptyNodeData;
			}

			var index = 0;
			var result = new NodeData[_XmlReader.AttributeCount];
			do
			{
				var name = string.IsNullOrEmpty(_XmlReader.Prefix)
					           ? _XmlReader.LocalName
					           : _XmlReader.Prefix + ":" + _XmlReader.LocalName;

				var value = InternStringValue(_XmlReader.Value);

				result[index++] = NodeData.CreateInvariantAttribute(name, value);
			} while (_XmlReader.MoveToNextAttribute());

			return result;
		}


		private string InternStringValue(string value)
		{
			// Only lengths 4 to 29 are interned: "true" is, "abc" and long text are not.
			if (value.Length < 30 &&
			    value.Length > 3)
			{
				return NameTable.Add(value);
			}
			else
			{
				return value;
			}
		}


		internal bool ReadNext(string stopTagName, int stopTagLevel, out InMemoryNode node)
		{
			node = null;

			do
			{
				if (_XmlReader.NodeType == XmlNodeType.Element)
				{
					break;
				}

				if (_XmlReader.NodeType == XmlNodeType.EndElement)
				{
					// Stops at the parent's own end tag or at any end tag shallower than it.
					if (_XmlReader.Depth < stopTagLevel ||
					    (_XmlReader.LocalName == stopTagName && _XmlReader.Depth == stopTagLevel))
					{
						return false;
					}
				}

				if (!_XmlReader.Read())
				{
					return false;
				}
			} while (_XmlReader.NodeType != XmlNodeType.Element);

			node = ReadCurrent();
			return true;
		}
	}
}
