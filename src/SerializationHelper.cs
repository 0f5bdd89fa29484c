/*
 * Static helpers that turn objects into XML and back, using serializers from
 * XmlSerializerRepository chosen by type and an optional default namespace. They cover cloning by
 * a round trip through a MemoryStream, and writing to an XmlDocument, a string, a Stream or an
 * XmlWriter. They also read typed objects from a Stream, TextReader, XmlReader or string. Every
 * reader and writer created here has CheckCharacters switched off. Null input gives null, an empty
 * string or an empty document, or does nothing. Read failures are logged at debug level and
 * rethrown unchanged.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
    /// <summary>
    /// Some helper methods to serialize objects in Xml format
    /// </summary>
    public static class SerializationHelper
    {
        /// <summary>
        /// Because of [ThreadStatic], each thread sees its own value, starting as null, so
        /// CreateReaderSettings creates one table per thread on first use.
        /// </summary>
        [ThreadStatic]
        private static XmlNameTable _NameTable;

        private static readonly ILog Log = LogManager.GetLogger("SerializationHelper");

        /// <summary>
        /// Clones the specified object.
        /// </summary>
        /// <param name="obj">The object to clone.</param>
        /// <typeparam name="T">The type of the object.</typeparam>
        /// <returns>The cloned object or null.</returns>
        public static T XmlClone<T>(T obj) where T : class
        {
            // A null input gives null; otherwise the cloned result is cast back to T.
            return (T)XmlClone((object)obj);
        }

        /// <summary>
        /// Clones the specified object.
        /// </summary>
        /// <param name="obj">The object to clone.</param>
        /// <returns>The cloned object or null.</returns>
        public static object XmlClone(object obj)
        {
            object target = null;
            if (obj != null)
            {
                using (var stream = new MemoryStream())
                {
                    // The serializer is chosen by the object's runtime type, so members found only
                    // on a derived type are part of the copy.
                    var ser = XmlSerializerRepository.GetXmlSerializer(obj.GetType());
                    var xmlWriter = XmlWriter.Create(stream, new XmlWriterSettings { CheckCharacters = false });
                    ser.Serialize(xmlWriter, obj);
                    // Rewinding makes the reader start at the beginning of what was just written.
                    stream.Seek(0, SeekOrigin.Begin);
                    var xmlReader = XmlReader.Create(stream, new XmlReaderSettings { CheckCharacters = false });
                    target = ser.Deserialize(xmlReader);
                }
            }

            return target;
        }

        /// <summary>
        /// Clones the specified object.
        /// </summary>
        /// <param name="source">The object to clone.</param>
        /// <param name="target">The destination object.</param>
        /// <typeparam name="T">The type of the object.</typeparam>
        public static void XmlClone<T>(T source, T target)
            where T : class, ISerializable
        {
            // Does nothing when either argument is null. Unlike the other XmlClone overloads, this
            // one uses the library's own Serializer and Deserializer, writes resources through the
            // resource table, and fills the existing target instead of creating a new object.
            if (source != null && target != null)
            {
                using (var stream = new MemoryStream())
                {
                    Serializer.SerializeToStream(stream, source, ResourceHandling.UseResourceTable);
                    stream.Seek(0, SeekOrigin.Begin);
                    Deserializer.CreateXmlStreamDeserializer(stream).Deserialize(target);
                }
            }
        }

        public static XmlDocument GetXMLDocument(object obj)
        {
            if (obj != null)
            {
                var type = obj.GetType();
                return GetXMLDocument(obj, type);
            }

            // A null object gives an empty document, not null.
            return new XmlDocument();
        }

        public static XmlDocument GetXMLDocument(object obj, Type type)
        {
            var document = new XmlDocument();
            if (obj != null && type != null)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    //Serialize to stream
                    using (var writer = XmlWriter.Create(stream, new XmlWriterSettings { CheckCharacters = false, Indent = false, NamespaceHandling = NamespaceHandling.OmitDuplicates }))
                        XmlSerializerRepository.GetXmlSerializer(type).Serialize(writer, obj);
                    // The writer's using block has ended by this point, so its output is flushed
                    // into the stream before rewinding and loading.
                    stream.Seek(0, SeekOrigin.Begin);
                    //Load the document
                    document.Load(stream);
                }
            }

            return document;
        }

        public static string GetXML(object obj)
        {
            // Null gives an empty string; otherwise the runtime type selects the serializer.
            return obj == null ? "" : GetXML(obj, obj.GetType());
        }

        public static string GetXML(object obj, Type type)
        {
            string result = "";
            if (obj != null)
            {
                var ser = XmlSerializerRepository.GetXmlSerializer(type);
                using (var writer = new StringWriter())
                {
                    // With no XML declaration, the result is a bare fragment that
                    // GetObject(string) can read back.
                    var settings = new XmlWriterSettings { CheckCharacters = false, Indent = false, OmitXmlDeclaration = true };
                    ser.Serialize(XmlWriter.Create(writer, settings), obj);
                    result = writer.ToString();
                }
            }

            return result;
        }

        public static void WriteXML(Stream stream, object obj)
        {
            WriteXML(stream, obj, null);
        }

        public static void WriteXML(Stream stream, object obj, string defaultNamespace)
        {
            if (obj != null)
            {
                var settings = new XmlWriterSettings { CheckCharacters = false, Indent = false, NamespaceHandling = NamespaceHandling.OmitDuplicates };
                // XmlWriter.Create leaves the stream open by default (CloseOutput is false), so
                // the caller still owns the stream after this returns.
                using (XmlWriter writer = XmlWriter.Create(stream, settings))
                {
                    WriteXML(writer, obj, defaultNamespace);
                    writer.Flush();
                }
            }
        }

        public static void WriteXML(XmlWriter writer, object obj, string defaultNamespace = null)
        {
            if (writer != null && obj != null)
            {
                var ser = XmlSerializerRepository.GetXmlSerializer(obj.GetType(), defaultNamespace);
                ser.Serialize(writer, obj);
            }
        }

        public static T GetObject<T>(Stream stream, string defaultNamespace = null) where T : class
        {
            T result = null;
            if (stream != null)
            {
                try
                {
                    var ser = XmlSerializerRepository.GetXmlSerializer(typeof(T), defaultNamespace);
                    // Only this Stream overload uses the per-thread shared name table; the
                    // TextReader and XmlReader overloads do not.
                    using (var reader = XmlReader.Create(stream, CreateReaderSettings()))
                    {
                        result = (T)ser.Deserialize(reader);
                    }
                }
                catch (Exception ex)
                {
                    // The level check skips building the message when debug logging is off.
                    if (Log.IsDebugEnabled)
                    {
                        Log.Debug("Unable to restore serialized object for type: " + typeof(T).FullName, ex);
                    }
                    // throw; rethrows the original exception with its stack trace, so callers see
                    // the real deserialization error.
                    throw;
                }
            }

            return result;
        }

        private static XmlReaderSettings CreateReaderSettings()
        {
            if (_NameTable == null)
            {
                _NameTable = new NameTable();
            }

            // A new settings object is made on each call, but it shares the thread's NameTable.
            // NameTable is not thread-safe, and this one is never used across threads.
            return new XmlReaderSettings() { CheckCharacters = false, NameTable = _NameTable };
        }

        public static T GetObject<T>(TextReader reader, string defaultNamespace = null) where T : class
        {
            T result = null;
            if (reader != null)
            {
                try
                {
                    var ser = XmlSerializerRepository.GetXmlSerializer(typeof(T), defaultNamespace);
                    using (var xmlReader = XmlReader.Create(reader, new XmlReaderSettings { CheckCharacters = false }))
                    {
                        result = (T)ser.Deserialize(xmlReader);
                    }
                }
                catch (Exception ex)
                {
                    if (Log.IsDebugEnabled)
                    {
                        Log.Debug("Unable to restore serialized object for type: " + typeof(T).FullName, ex);
                    }
                    throw;
                }
            }

            return result;
        }

        public static T GetObject<T>(XmlReader reader, string defaultNamespace = null) where T : class
        {
            T result = null;
            if (reader != null)
            {
                try
                {
                    // The caller's XmlReader is not created or disposed here; the caller owns it.
                    result = (T)XmlSerializerRepository.GetXmlSerializer(typeof(T), defaultNamespace).Deserialize(reader);
                }
                catch (Exception ex)
                {
                    if (Log.IsDebugEnabled)
                    {
                        Log.Debug("Unable to restore serialized object for type: " + typeof(T).FullName, ex);
                    }
                    throw;
                }
            }

            return result;
        }

        public static T GetObject<T>(string xmlFragment) where T : class
        {
            T result = null;
            // Null or empty text gives null without any parsing.
            if (!string.IsNullOrEmpty(xmlFragment))
            {
                // With one argument, C# overload resolution picks the single-parameter TextReader
                // overload over the one with an optional namespace. Both use a null namespace.
                result = GetObject<T>(new StringReader(xmlFragment));
            }

            return result;
        }

        public static object GetObject(Type t, string xmlFragment)
        {
            // Null or empty text gives null; otherwise the type-based TextReader overload reads
            // the text with no default namespace.
            if (!string.IsNullOrEmpty(xmlFragment))
                return GetObject(t, new StringReader(xmlFragment), null);

            return null;
        }

        public static T GetObject<T>(TextReader reader) where T : class
        {
            T result = null;
            if (reader != null)
            {
                try
                {
                    var ser = XmlSerializerRepository.GetXmlSerializer(typeof(T), null);
                    using (var xmlReader = XmlReader.Create(reader, new XmlReaderSettings { CheckCharacters = false }))
                    {
                        result = (T)ser.Deserialize(xmlReader);
                    }
                }
                catch (Exception ex)
                {
                    if (Log.IsDebugEnabled)
                    {
                        Log.Debug("Unable to restore serialized object for type: " + typeof(T).FullName, ex);
                    }
                    throw;
                }
            }

            return result;
        }

        /// <summary>
        /// Non-generic form for a type known only at run time. The result is returned without a
        /// cast.
        /// </summary>
        public static object GetObject(Type t, TextReader reader, string defaultNamespace)
        {
            object result = null;
            if (reader != null)
            {
                try
                {
                    var ser = XmlSerializerRepository.GetXmlSerializer(t, defaultNamespace);
                    using (var xmlReader = XmlReader.Create(reader, new XmlReaderSettings { CheckCharacters = false }))
                    {
                        result = ser.Deserialize(xmlReader);
                    }
                }
                catch (Exception ex)
                {
                    if (Log.IsDebugEnabled)
                    {
                        Log.Debug("Unable to restore serialized object for type: " + t.FullName, ex);
                    }
                    throw;
                }
            }

            return result;
        }
    }
}
