/*
 * Holds the shared state of one serialization run: raw data and deferred data tables, a resource
 * table factory, the format version, and caches for parsed types, parsed serializable values and
 * per-type resource serializers. CreateNewContext returns a context with a different instance
 * resolver that shares the three tables; the caches belong to each instance. SetVersion may be
 * called only once and passes the version on to the resource table factory. Each cache is locked
 * on its own dictionary, so lookups from several threads do not corrupt it.
 */
using System;
using System.Collections.Generic;
using log4net;
using Zenlelio.WELVIREL.PiWeb.Common.Components;

namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
    public class SerializationContext
    {
        private static readonly ILog _Log = LogManager.GetLogger(nameof(SerializationContext));
        private readonly IInstanceResolver _InstanceResolver;
        private readonly Dictionary<Type, object> _ResourceSerializer = new Dictionary<Type, object>();
        private readonly Dictionary<string, ISerializableValue> _SerializableCache = new Dictionary<string, ISerializableValue>();
        private readonly Dictionary<string, Type> _TypeCache = new Dictionary<string, Type>();

        public SerializationContext(IInstanceResolver instanceResolver = null, string rawDataPrefix = "BinaryData", string deferredDataPrefix = "PageData", ResourceTableFactory resourceTableFactory = null)
        {
            _InstanceResolver = instanceResolver ?? new SimpleInstanceResolver();
            ResourceTable = resourceTableFactory ?? new ResourceTableFactory();
            RawData = new RawDataTable(rawDataPrefix);
            DeferredData = new DeferredDataTable(this, deferredDataPrefix);
        }

        private SerializationContext(IInstanceResolver instanceResolver, RawDataTable rawDataTable, DeferredDataTable deferredDataTable, ResourceTableFactory resourceTableFactory)
        {
            // There is no null check here, because the public CreateNewContext rejects a null
            // resolver before calling this constructor.
            _InstanceResolver = instanceResolver;
            ResourceTable = resourceTableFactory;
            RawData = rawDataTable;
            DeferredData = deferredDataTable;
        }

        public RawDataTable RawData { get; }

        public DeferredDataTable DeferredData { get; }

        public ResourceTableFactory ResourceTable { get; }

        public Version Version { get; internal set; }

        public void SetVersion(Version version)
        {
            // A second call throws even if the value is the same. The internal setter bypasses
            // this check and does not update ResourceTable.
            if (Version != null)
            {
                throw new InvalidOperationException("The version can not be set multiple times.");
            }

            Version = version;
            ResourceTable.Version = version;
        }

        public SerializationContext CreateNewContext(IInstanceResolver instanceResolver)
        {
            if (instanceResolver == null)
            {
                throw new ArgumentNullException(nameof(instanceResolver));
            }

            return new SerializationContext(instanceResolver, RawData, DeferredData, ResourceTable);
        }

        public Type GetCachedType(string typeString)
        {
            lock (_TypeCache)
            {
                if (_TypeCache.TryGetValue(typeString, out var type))
                {
                    return type;
                }

                // The conversion result is stored even when it is null, so a string that cannot be
                // resolved is converted only once per context.
                return _TypeCache[typeString] = String2Type.StringToType(typeString);
            }
        }

        public T GetCachedSerializable<T>(string serializableValue)
            where T : ISerializableValue, new()
        {
            lock (_SerializableCache)
            {
                ISerializableValue result;
                if (_SerializableCache.TryGetValue(serializableValue, out result))
                {
                    // The cache key is the string alone. If "1.5" was first parsed as one value
                    // type and is later requested as another, the cached object has the wrong
                    // type, and this logs and throws.
                    if (result is T typedResult)
                    {
                        return typedResult;
                    }

                    var message = $"Error reading serializable value. Type mismatch, actual type: '{result.GetType()}', expected type: '{typeof(T)}', string value: '{serializableValue}'.";
                    _Log.Error(message);
                    throw new InvalidOperationException(message);
                }
                var value = new T();
                value.ParseInvariantString(serializableValue);
                // The parsed object is cached and returned to every later caller that asks for the
                // same string, so all those callers share one instance.
                _SerializableCache[serializableValue] = value;
                return value;
            }
        }

        public IResourceSerializer<T> GetResourceSerializer<T>()
        {
            IResourceSerializer<T> resourceSerializer = null;
            var itemType = typeof(T);
            lock (_ResourceSerializer)
            {
                if (_ResourceSerializer.TryGetValue(itemType, out var value))
                {
                    return (IResourceSerializer<T>)value;
                }

                var attrs = (ResourceSerializableAttribute[])itemType.GetCustomAttributes(typeof(ResourceSerializableAttribute), false);
                // Without exactly one ResourceSerializableAttribute declared directly on T, null
                // is returned. That null is cached too, so the attribute lookup runs once per
                // type.
                if (attrs.Length == 1)
                {
                    resourceSerializer = attrs[0].GetResourceSerializer<T>();
                }

                _ResourceSerializer.Add(itemType, resourceSerializer);
            }

            return resourceSerializer;
        }

        public object Resolve(Type type)
        {
            return _InstanceResolver.Resolve(type);
        }

        public T GetResource<T>(ResourceRef resourceRef)
        {
            return ResourceTable.GetResource<T>(resourceRef);
        }

        public ResourceRef AddResource<T>(T resource)
        {
            return ResourceTable.AddResource(resource);
        }
    }
}
