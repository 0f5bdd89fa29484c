/*
 * Extension methods that read typed values from an IReadableNode, either from a named attribute or
 * from the node's own content, and create objects from a type attribute. Every Read...Attribute
 * method, and ReadTypeInfo too, goes through the private GetAttribute helper, so a missing
 * attribute throws InvalidOperationException instead of yielding a default. HasAttribute and
 * ReadTypeString are the two calls that accept a missing attribute. Serializable values and types
 * are parsed with the node's Context, and CreateObjectFromTypeInfo passes the resolved Type to
 * that context's instance resolver.
 */
using System;

namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
    public static class ReadableNodeExtensions
    {
        /// <summary>
        /// Lets a caller check for an optional attribute before calling a Read...Attribute method,
        /// which would throw if the attribute is absent.
        /// </summary>
        public static bool HasAttribute(this IReadableNode node, string name)
        {
            return node.GetAttribute(name).HasValue;
        }

        public static bool ReadBooleanAttribute(this IReadableNode node, string name)
        {
            return GetAttribute(node, name).ReadBoolean();
        }

        public static double ReadDoubleAttribute(this IReadableNode node, string name)
        {
            return GetAttribute(node, name).ReadDouble();
        }

        public static int ReadIntegerAttribute(this IReadableNode node, string name)
        {
            return GetAttribute(node, name).ReadInteger();
        }

        public static string ReadStringAttribute(this IReadableNode node, string name)
        {
            return GetAttribute(node, name).ReadString();
        }

        public static Guid ReadGuidAttribute(this IReadableNode node, string name)
        {
            return GetAttribute(node, name).ReadGuid();
        }

        public static T ReadEnumAttribute<T>(this IReadableNode node, string name) where T : struct
        {
            return GetAttribute(node, name).ReadEnum<T>();
        }

        public static DateTime ReadDateTimeAttribute(this IReadableNode node, string name)
        {
            return GetAttribute(node, name).ReadDateTime();
        }

        /// <summary>
        /// Unlike the plain value readers, parsing a serializable value needs the node's Context,
        /// so it is passed through.
        /// </summary>
        public static T ReadSerializableAttribute<T>(this IReadableNode node, string name) where T : ISerializableValue, new()
        {
            return GetAttribute(node, name).ReadSerializable<T>(node.Context);
        }

        public static string ReadTypeString(this IReadableNode node, string typeAttributeName = "Type")
        {
            var typeValue = node.GetAttribute(typeAttributeName);
            // A missing type attribute gives an empty string here, while ReadTypeInfo throws in
            // the same case.
            return typeValue == null ? "" : typeValue.Value.GetStringValue();
        }

        public static Type ReadTypeInfo(this IReadableNode node, string typeAttributeName = "Type")
        {
            return GetAttribute(node, typeAttributeName).ReadType(node.Context);
        }

        /// <summary>
        /// Throws if the "Type" attribute is absent, and returns null only when the attribute is
        /// present but ReadType yields no type. Building the instance is left to the context, so
        /// the context's instance resolver decides how it is created.
        /// </summary>
        public static object CreateObjectFromTypeInfo(this IReadableNode node)
        {
            var type = node.ReadTypeInfo();
            if (type == null)
            {
                return null;
            }
            return node.Context.Resolve(type);
        }

        public static T CreateObjectFromTypeInfo<T>(this IReadableNode node)
            where T : class
        {
            var type = node.ReadTypeInfo();
            if (type == null)
            {
                return default;
            }
            // This is a direct cast, so a resolved object that is not a T raises
            // InvalidCastException rather than giving null.
            return (T)node.Context.Resolve(type);
        }

        /// <summary>
        /// The ...Element readers parse the node's own content instead of an attribute, and match
        /// the attribute readers one for one.
        /// </summary>
        public static bool ReadBooleanElement(this IReadableNode node)
        {
            return node.Content.ReadBoolean();
        }

        public static double ReadDoubleElement(this IReadableNode node)
        {
            return node.Content.ReadDouble();
        }

        public static int ReadIntegerElement(this IReadableNode node)
        {
            return node.Content.ReadInteger();
        }

        public static string ReadStringElement(this IReadableNode node)
        {
            return node.Content.ReadString();
        }

        public static Guid ReadGuidElement(this IReadableNode node)
        {
            return node.Content.ReadGuid();
        }

        public static T ReadEnumElement<T>(this IReadableNode node) where T : struct
        {
            return node.Content.ReadEnum<T>();
        }

        public static DateTime ReadDateTimeElement(this IReadableNode node)
        {
            return node.Content.ReadDateTime();
        }

        public static T ReadSerializableElement<T>(this IReadableNode node) where T : ISerializableValue, new()
        {
            return node.Content.ReadSerializable<T>(node.Context);
        }

        /// <summary>
        /// Unwraps the value returned by node.GetAttribute and turns absence into an
        /// InvalidOperationException that names the attribute, for example "Unknown attribute with
        /// name 'Id'.".
        /// </summary>
        private static NodeData GetAttribute(IReadableNode node, string name)
        {
            var attribute = node.GetAttribute(name);
            if (attribute == null)
            {
                throw new InvalidOperationException("Unknown attribute with name '" + name + "'.");
            }

            return attribute.Value;
        }
    }
}
