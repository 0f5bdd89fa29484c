/*
 * Attribute placed on a class to say how items of a resource type are written and read and how
 * equal items are detected. Either constructor stores one serializer object and one equality
 * comparer for ItemType. The first constructor takes a serializer type that implements
 * IResourceSerializer for that item type. The second builds the private ResourceSerializer from a
 * public instance serialize method and a public static deserialize method, both found by name.
 * Both objects are kept untyped and cast back by GetResourceSerializer and GetEqualityComparer;
 * CreateResourceTable passes them on to a new ResourceTable of ItemType.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
    /// <summary>
    /// Inherited = false: a derived class does not pick up its base class's attribute and needs one
    /// of its own.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class ResourceSerializableAttribute : Attribute
    {
        private readonly object _EqualityComparer;
        private readonly object _ResourceSerializer;

        /// <summary>
        /// Creates a new instance of <see cref="ResourceSerializableAttribute"/>
        /// </summary>
        /// <param name="itemType">The type of the resource.</param>
        /// <param name="resourceSerializerType">Type that implements <see cref="IResourceSerializer{T}"/></param>
        /// <param name="equalityComparerType">Type that implements <see cref="IEqualityComparer{T}"/> with T equals <paramref name="itemType"/></param>
        public ResourceSerializableAttribute(Type itemType, Type resourceSerializerType, Type equalityComparerType = null)
        {
            if (itemType == null)
            {
                throw new ArgumentNullException(nameof(itemType));
            }

            if (resourceSerializerType == null)
            {
                throw new ArgumentNullException(nameof(resourceSerializerType));
            }

            ItemType = itemType;
            _EqualityComparer = CreateEqualityComparer(itemType, equalityComparerType);

            // Checking here makes a mismatched serializer type fail when the attribute is
            // constructed, not later when it is cast to IResourceSerializer of the item type.
            var resSerType = typeof(IResourceSerializer<>).MakeGenericType(itemType);
            if (!resSerType.IsAssignableFrom(resourceSerializerType))
            {
                throw new InvalidCastException("Cannot cast " + resourceSerializerType.FullName + " to " + resSerType.FullName);
            }

            // The serializer type needs a public parameterless constructor for
            // Activator.CreateInstance.
            _ResourceSerializer = Activator.CreateInstance(resourceSerializerType);
        }

        /// <summary>
        /// Creats a new instance of <see cref="ResourceSerializableAttribute"/>
        /// </summary>
        /// <param name="itemType">The type of the resource.</param>
        /// <param name="serializeMethod">Name of the serialization method (<c>void Serialize(IWritableNode)</c>, default "Serialize")</param>
        /// <param name="deserializeMethod">Name of the deserialization method (<c>ValueType Deserialize(IReadableNode)</c>, default "Deserialize")</param>
        /// <param name="equalityComparerType">Type that implements <see cref="IEqualityComparer{T}"/> with T equals <paramref name="itemType"/></param>
        public ResourceSerializableAttribute(Type itemType, string serializeMethod = "Serialize", string deserializeMethod = "Deserialize", Type equalityComparerType = null)
        {
            if (itemType == null)
            {
                throw new ArgumentNullException(nameof(itemType));
            }

            ItemType = itemType;
            _EqualityComparer = CreateEqualityComparer(itemType, equalityComparerType);
            // The method names go to the ResourceSerializer constructor, so a missing or
            // unsuitable method already fails here; Activator wraps that exception in a
            // TargetInvocationException.
            _ResourceSerializer = Activator.CreateInstance(typeof(ResourceSerializer<>).MakeGenericType(itemType), serializeMethod, deserializeMethod);
        }

        /// <summary>
        /// Gets the type of the resource.
        /// </summary>
        public Type ItemType { get; }

        /// <summary>
        /// Gets an <see cref="IEqualityComparer{T}"/> for the resource using the <paramref name="equalityComparerType"/> if given.
        /// </summary>
        public IEqualityComparer<T> GetEqualityComparer<T>()
        {
            // The stored comparer is only cast, so asking with a T whose IEqualityComparer the
            // object does not implement throws InvalidCastException.
            return (IEqualityComparer<T>)_EqualityComparer;
        }

        public IResourceSerializer<T> GetResourceSerializer<T>()
        {
            return (IResourceSerializer<T>)_ResourceSerializer;
        }

        public ISerializable CreateResourceTable(Type itemType)
        {
            var tableType = typeof(ResourceTable<>).MakeGenericType(ItemType);
            // The two stored objects are passed by position to ResourceTable's (serializer,
            // comparer) constructor, and the table's item type comes from ItemType.
            return (ISerializable)Activator.CreateInstance(tableType, _ResourceSerializer, _EqualityComparer);
        }

        private static object CreateEqualityComparer(Type itemType, Type equalityComparerType)
        {
            if (equalityComparerType != null)
            {
                // The comparer type needs a public parameterless constructor. It is created first
                // and then checked against IEqualityComparer of the item type.
                var instance = Activator.CreateInstance(equalityComparerType);
                var type = typeof(IEqualityComparer<>).MakeGenericType(itemType);
                if (!type.IsInstanceOfType(instance))
                {
                    throw new InvalidCastException("Cannot cast " + equalityComparerType.FullName + " to " + type.FullName);
                }

                return instance;
            }

            // Without an explicit comparer, the static EqualityComparer<itemType>.Default is
            // fetched by reflection, because the item type is only known at run time.
            return typeof(EqualityComparer<>).MakeGenericType(itemType).GetProperty("Default")?.GetValue(null);
        }

        private class ResourceSerializer<T> : IResourceSerializer<T>
        {
            /// <summary>
            /// The argument order is (target, node), the reverse of the public Serialize method, to
            /// match the instance call target.Method(node).
            /// </summary>
            private readonly Action<T, IWritableNode> _Serialize;
            private readonly Func<IReadableNode, T> _Deserialize;

            public ResourceSerializer(string serializeMethod, string deserializeMethod)
            {
                _Serialize = CreateSerialize(serializeMethod);
                _Deserialize = CreateDeserialize(deserializeMethod);
            }

            private static Action<T, IWritableNode> CreateSerialize(string serializeMethod)
            {
                var type = typeof(T);
                // GetMethod looks up by name alone. If T has several public instance overloads
                // with that name, it throws AmbiguousMatchException.
                var method = type.GetMethod(serializeMethod, BindingFlags.Instance | BindingFlags.Public);
                if (method == null)
                {
                    throw new ArgumentException(nameof(serializeMethod));
                }

                var target = Expression.Parameter(type, "target");
                var serializer = Expression.Parameter(typeof(IWritableNode), "serializer");
                var call = Expression.Call(target, method, serializer);
                // The compiled delegate calls target.Method(serializer) directly on each use.
                // Expression.Call throws ArgumentException if the method does not take exactly one
                // parameter that accepts an IWritableNode.
                return Expression.Lambda<Action<T, IWritableNode>>(call, target, serializer).Compile();
            }

            private static Func<IReadableNode, T> CreateDeserialize(string deserializeMethod)
            {
                var type = typeof(T);
                var method = type.GetMethod(deserializeMethod, BindingFlags.Static | BindingFlags.Public);
                if (method == null)
                {
                    throw new ArgumentException(nameof(deserializeMethod));
                }

                var node = Expression.Parameter(typeof(IReadableNode), "node");
                var call = Expression.Call(method, node);
                // The static method must take one IReadableNode argument and return a value usable
                // as T; otherwise building the expression throws ArgumentException.
                return Expression.Lambda<Func<IReadableNode, T>>(call, node).Compile();
            }

            public void Serialize(IWritableNode node, T target)
            {
                _Serialize(target, node);
            }

            public T Deserialize(IReadableNode node)
            {
                return _Deserialize(node);
            }
        }
    }
}
