using System;
using System.Collections.Generic;
using System.IO.Compression;
using Zenlelio.WELVIREL.PiWeb.Common.IO.Compression;
using Zenlelio.WELVIREL.PiWeb.Common.ProgressNotification;

namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
    /// <summary>
    /// Keeps one resource table per resource type, each with a type id. A ResourceRef pairs a type
    /// id with a resource id.
    /// </summary>
    public class ResourceTableFactory : IExtendedSerializable
    {
        private readonly Dictionary<Type, ResourceTypeEntry> _TypeDict = new Dictionary<Type, ResourceTypeEntry>();
        /// <summary>
        /// Holds the same entries as _TypeDict, keyed by type id. Both must change together.
        /// </summary>
        private readonly Dictionary<int, ResourceTypeEntry> _IdDict = new Dictionary<int, ResourceTypeEntry>();

        private class ResourceTypeEntry
        {
            public int TypeId;
            public Type Type;
            public ISerializable Resources;
        }

        public Version Version { get; internal set; }

        public int Count => _TypeDict.Count;

        public void Clear()
        {
            _TypeDict.Clear();
            _IdDict.Clear();
        }

        public ResourceRef AddResource<T>(T resource)
        {
            // Creates the table on first use of T. Fails if T itself is not annotated with
            // ResourceSerializableAttribute.
            if (!TryGetResourceTable(out ResourceTable<T> table))
            {
                throw new InvalidOperationException($"Type {typeof(T)} is not a serializable resource");
            }

            var typeId = _TypeDict[typeof(T)].TypeId;
            var resourceId = table.AddResource(resource);
            return new ResourceRef(typeId, resourceId);
        }

        public T GetResource<T>(ResourceRef resRef)
        {
            if (!_IdDict.TryGetValue(resRef.TypeId, out var entry))
            {
                throw new ArgumentException($"Unable to find resource table for resource id {resRef.TypeId}.", nameof(resRef));
            }

            // T must match the type the table was created for, or the cast throws.
            return ((ResourceTable<T>)entry.Resources).GetResource(resRef.ResourceId);
        }

        private bool TryGetResourceTable<T>(out ResourceTable<T> table)
        {
            var result = false;
            var type = typeof(T);
            table = null;

            if (_TypeDict.TryGetValue(type, out var entry))
            {
                table = (ResourceTable<T>)entry.Resources;
                result = true;
            }
            else
            {
                // Type ids follow the order of first use: the first type gets 0, the second gets
                // 1.
                entry = new ResourceTypeEntry { Type = type, TypeId = _TypeDict.Count };
                if (entry.TypeId == int.MaxValue)
                {
                    throw new InvalidOperationException($"maximum number of resource types created ({int.MaxValue})");
                }

                var attrs = (ResourceSerializableAttribute[])type.GetCustomAttributes(typeof(ResourceSerializableAttribute), false);
                // The attribute does not allow multiple use, so the length is 0 or 1. When it is
                // 0, nothing is registered and the lookup repeats on the next call.
                if (attrs.Length == 1)
                {
                    var comparer = attrs[0].GetEqualityComparer<T>();
                    var serializer = attrs[0].GetResourceSerializer<T>();

                    table = new ResourceTable<T>(serializer, comparer);
                    entry.Resources = table;
                    _TypeDict.Add(type, entry);
                    _IdDict.Add(entry.TypeId, entry);
                    result = true;
                }
            }

            return result;
        }

        public void SaveToZip(ZipArchive zipArchive, INotifier notifier = null)
        {
            // An empty factory writes no Resources.xml. ReadFromZip treats a missing entry as
            // meaning no resources.
            if (Count == 0)
            {
                return;
            }

            notifier = notifier ?? new Notifier();

            // create resource table
            using (var xmlStream = zipArchive.CreateStableEntry("Resources.xml", CompressionLevel.Optimal).Open())
            using (var serializer = Serializer.CreateXmlStreamSerializer(xmlStream, null, ResourceHandling.UseResourceTable))
            {
                serializer.PushNode("ResourceTables");

                // One progress step per table.
                using (notifier.PushScope(100, 0, Count))
                {
                    foreach (var pair in _TypeDict.Values)
                    {
                        using (notifier.PushScope(1))
                        {
                            serializer.PushNode("ResourceTable");
                            serializer.WriteStringAttribute("ResType", String2Type.TypeToString(pair.Type));
                            serializer.WriteIntegerAttribute("Id", pair.TypeId);
                            pair.Resources.Serialize(serializer);
                            serializer.PopNode();
                        }
                    }
                }

                serializer.PopNode();
            }
        }

        public void ReadFromZip(ZipArchive zipFile)
        {
            // Cleared first, so an archive without Resources.xml leaves the factory empty.
            Clear();
            var entry = zipFile.GetEntry("Resources.xml");
            if (entry == null)
            {
                return;
            }

            using (var stream = entry.Open())
            {
                // Passes the current Version on to the deserializer.
                Deserializer.CreateXmlStreamDeserializer(stream, new SerializationContext { Version = Version }).Deserialize(this);
            }
        }

        public void BeginDeserialization(Version version)
        {
            Clear();
        }

        public void EndDeserialization(Version version) { }

        public void Serialize(IWritableNode node)
        {
            foreach (var pair in _TypeDict.Values)
            {
                node.PushNode("ResourceTable");
                node.WriteAttribute(NodeData.Create("ResType", pair.Type));
                node.WriteIntegerAttribute("Id", pair.TypeId);
                pair.Resources.Serialize(node);
                node.PopNode();
            }
        }

        public bool Deserialize(IReadableNode node)
        {
            if (node.Name == "ResourceTable")
            {
                var entry = new ResourceTypeEntry();
                var type = node.ReadTypeInfo("ResType");
                entry.Type = type;
                // Type ids come from the file, not from the order in which tables are read.
                entry.TypeId = node.ReadIntegerAttribute("Id");
                var attrs = (ResourceSerializableAttribute[])type.GetCustomAttributes(typeof(ResourceSerializableAttribute), false);
                // A type without the attribute is not registered, and its resources are not read.
                // The node still counts as handled.
                if (attrs.Length == 1)
                {
                    var ser = attrs[0].CreateResourceTable(type);
                    // Fills the table from its child Resource elements before it is registered.
                    node.Deserialize(ser);
                    entry.Resources = ser;

                    _TypeDict.Add(type, entry);
                    _IdDict.Add(entry.TypeId, entry);
                }
                return true;
            }

            return false;
        }
    }
}
