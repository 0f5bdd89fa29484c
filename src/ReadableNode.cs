/*
 * Base for nodes being read from serialized XML. It exposes the element's name, content,
 * attributes and depth, and resolves child elements that carry binary data. A RawDataRef child is
 * looked up by its Guid in the context's raw data table or deferred data, while a RawData child
 * holds the data inline as base64 element text. In each read method the first child with either
 * name decides the result, and other children are skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Zenlelio.WELVIREL.PiWeb.Common.Collections;

namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
	internal abstract class ReadableNode : IReadableNode
	{
		/// <summary>
		/// Shared empty array, so Attributes is never null and callers need no null check.
		/// </summary>
		private static readonly NodeData[] EmptyAttributes = new NodeData[0];

		public NodeData Data;

		private const string NodeRawData = "RawData";
		private const string NodeRawDataRef = "RawDataRef";

		private const string AttributeName = "Name";
		private const string AttributeCategory = "Category";
		private const string AttributeGuid = "Guid";
		private const string AttributeResId = "ResId";

		public abstract IEnumerable<IReadableNode> ReadNodes();

		protected ReadableNode(NodeData data, NodeData[] attributes, int depth, bool isEmpty, SerializationContext context)
		{
			Data = data;
			Attributes = attributes ?? EmptyAttributes;
			Context = context;
			Depth = depth;
			IsEmpty = isEmpty;
		}

		/// <summary>
		/// Throws if the context has no raw data table. An unknown Guid returns null, because the
		/// RawDataTable indexer gives null for missing keys.
		/// </summary>
		private RawDataEntry ReadRawObject(IReadableNode item)
		{
			if (Context.RawData == null)
				throw new NullReferenceException("Unable to read raw object: Raw object table is not initialized.");

			var guid = item.ReadGuidAttribute(AttributeGuid);
			return Context.RawData[guid];
		}

		public T DeserializeFromStream<T>(Stream stream) where T : ISerializable, new()
		{
			var instance = new T();

			Deserializer.CreateXmlStreamDeserializer(stream).Deserialize(instance);

			return instance;
		}

		public override string ToString()
		{
			return Data.ToString();
		}

		public SerializationContext Context { get; }

		/// <summary>
		/// Falls back to the deserializer's base version when the context carries none.
		/// </summary>
		public Version Version => Context.Version ?? Deserializer.BaseVersion;

		public string Name => Data.Name;

		public int Depth { get; }

		public bool IsEmpty { get; }

		public NodeData Content => Data;

		public NodeData[] Attributes { get; protected set; }

		/// <summary>
		/// Linear scan with ordinal string equality; the first attribute with the name wins, and
		/// null means it is absent.
		/// </summary>
		public NodeData? GetAttribute(string name)
		{
			foreach (var attribute in Attributes)
			{
				if (attribute.Name == name)
					return attribute;
			}

			return null;
		}

		/// <summary>
		/// Recreates this element and its whole subtree on the destination; content is written only
		/// when its value is not null.
		/// </summary>
		public void CopyTo(IWritableNode destination)
		{
			destination.PushNode(Name);

			Attributes.ForEach(destination.WriteAttribute);

			if (Data.Value != null)
				destination.WriteContent(Data);

			foreach (var node in ReadNodes())
				node.CopyTo(destination);

			destination.PopNode();
		}

		public RawDataEntry ReadRawData()
		{
			foreach (var item in ReadNodes())
			{
				switch (item.Name)
				{
					case NodeRawDataRef:
						return ReadRawObject(item);
					case NodeRawData:
					{
						// We create a new entry each time as our internal logic expects for each raw entry to be unique.

						var name = item.ReadStringAttribute(AttributeName);
						var category = item.HasAttribute(AttributeCategory) ? item.ReadStringAttribute(AttributeCategory) : string.Empty;
						var data = Convert.FromBase64String(item.ReadStringElement());

						// A fresh Guid on each call means that reading the same inline data twice
						// gives two distinct entries.
						return new BufferRawDataEntry(Guid.NewGuid(), name, category, data, true);
					}
				}
			}

			return null; //no raw data available
		}

		/// <summary>
		/// For a reference to a shareable callback entry of the same T, the live object is returned
		/// without calling the callback. A reference to an unknown Guid breaks out of the switch
		/// only, so the loop moves on to the next child.
		/// </summary>
		public T ReadRawData<T>(RawDataDeserializationCallback<T> callback) where T : class
		{
			foreach (var item in ReadNodes())
			{
				switch (item.Name)
				{
					case NodeRawDataRef:
					{
						var entry = ReadRawObject(item);
						if (entry == null)
							break;

						var callbackEntry = entry as CallbackRawDataEntry<T>;
						return callbackEntry != null && callbackEntry.IsShareable ? callbackEntry.Argument : callback(entry);
					}
					case NodeRawData:
						return callback(new BufferRawDataEntry(Guid.NewGuid(), string.Empty, string.Empty, Convert.FromBase64String(item.ReadStringElement()), true));
				}
			}

			return null; //no raw data available
		}

		/// <summary>
		/// Like the callback overload, but non-shared data is rebuilt by deserializing the entry's
		/// serialized stream, or the decoded base64 bytes, into a new T.
		/// </summary>
		public T ReadRawDataSerializable<T>() where T : class, ISerializable, new()
		{
			foreach (var item in ReadNodes())
			{
				switch (item.Name)
				{
					case NodeRawDataRef:
						var entry = ReadRawObject(item);
						if (entry == null)
							continue;

						var callbackEntry = entry as CallbackRawDataEntry<T>;
						return callbackEntry != null && callbackEntry.IsShareable ? callbackEntry.Argument : DeserializeFromStream<T>(entry.GetSerializedObjectStream());
					case NodeRawData:
						return DeserializeFromStream<T>(new MemoryStream(Convert.FromBase64String(item.ReadStringElement())));
				}
			}

			return null;
		}

		public T ReadResource<T>()
		{
			// A ResId attribute means the value is stored once in the context's resource table;
			// without it, the node itself is read by the type's resource serializer.
			if (this.HasAttribute(AttributeResId))
				return Context.GetResource<T>(ResourceRef.Parse(this.ReadStringAttribute(AttributeResId)));

			return Context.GetResourceSerializer<T>().Deserialize(this);
		}

		/// <summary>
		/// A reference returns the node kept in the context's deferred data under that Guid; inline
		/// data starts a new deserializer over the element text that shares this node's context.
		/// </summary>
		public IReadableNode GetDeferredNode()
		{
			foreach (var item in ReadNodes())
			{
				switch (item.Name)
				{
					case NodeRawDataRef:
						var guid = item.ReadGuidAttribute(AttributeGuid);
						return Context.DeferredData[guid];
					case NodeRawData:
						return Deserializer.CreateXmlStreamDeserializer(item.ReadStringElement(), item.Context);
				}
			}

			return null; //no raw data available
		}
	}
}
