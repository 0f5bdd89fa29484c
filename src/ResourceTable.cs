/*
 * Stores resources of one item type under integer ids and gives resources that are equal under the
 * supplied comparer a single id. It writes and reads them as "Resource" child nodes that carry an
 * "Id" attribute, with the body handled by an IResourceSerializer.
 */
using System;
using System.Collections.Generic;
using Zenlelio.WELVIREL.PiWeb.Common.Collections;

namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
    public class ResourceTable<T> : IExtendedSerializable
    {
        private IResourceSerializer<T> _Serializer;
        private BidiDictionary1ToN<int, T> _Dict;

        public ResourceTable(IResourceSerializer<T> serializer)
            : this(serializer, EqualityComparer<T>.Default)
        {
        }

        public ResourceTable(IResourceSerializer<T> serializer, IEqualityComparer<T> comparer)
        {
            _Dict = new BidiDictionary1ToN<int, T>(EqualityComparer<int>.Default, comparer);
            _Serializer = serializer;
        }

        public int AddResource(T resource)
        {
            // Adding A, B and then A again gives ids 0, 1 and 0. The lookup by value finds the
            // existing id, and a new id is the current Count.
            if (!_Dict.TryGetValue(resource, out var id))
            {
                id = _Dict.Count;
                _Dict.Add(id, resource);
            }

            return id;
        }

        public T GetResource(int resourceId)
        {
            if (!_Dict.TryGetValue(resourceId, out var resource))
            {
                throw new ArgumentException($"Unable to find resource entry for resource id {resourceId}.", nameof(resourceId));
            }

            return resource;
        }

        /// <summary>
        /// Clearing the entries means ids read from the document replace, rather than mix with, ids
        /// assigned earlier.
        /// </summary>
        public void BeginDeserialization(Version version)
        {
            _Dict.Clear();
        }

        public void EndDeserialization(Version version) { }

        public void Serialize(IWritableNode node)
        {
            foreach (var pair in _Dict)
            {
                node.PushNode("Resource");
                node.WriteIntegerAttribute("Id", pair.Key);
                _Serializer.Serialize(node, pair.Value);
                node.PopNode();
            }
        }

        public bool Deserialize(IReadableNode node)
        {
            if (node.Name == "Resource")
            {
                var id = node.ReadIntegerAttribute("Id");
                // The serializer reads from the same node that carries the Id attribute, which
                // matches Serialize, where both are written into one Resource node.
                var resource = _Serializer.Deserialize(node);
                _Dict.Add(id, resource);
                return true;
            }

            // Any node with another name is not consumed and is reported with false.
            return false;
        }
    }
}
