/*
 * Round-trips a document through a ZIP file in the temp folder. Save writes Document.xml through a
 * serializer bound to the context, then adds that context's raw data, deferred data and resource
 * tables as further entries. Load fills a fresh context from those entries before it reads
 * Document.xml. Write builds a package from literal entry texts, and Bytes copies an entry's
 * content into an array.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml.Tests
{
    /// <summary>
    /// Saves a document into a ZIP package with its context's tables beside it, and reads it back, as a caller does.
    /// </summary>
    internal static class Package
    {
        /// <summary>
        /// A GUID in N format (32 hex digits, no hyphens) makes each name unique; nothing here
        /// deletes these files.
        /// </summary>
        public static string NewPath()
        {
            return Path.Combine(Path.GetTempPath(), "serialization-tests-" + Guid.NewGuid().ToString("N") + ".zip");
        }

        public static string Save(ISerializable document, SerializationContext context)
        {
            var path = NewPath();
            using (var zip = new ZipArchive(File.Create(path), ZipArchiveMode.Create))
            {
                // The serializer is disposed at the end of this block, so Document.xml is finished
                // before the tables are saved; serializing the document is what adds the entries
                // those tables hold.
                using (var stream = zip.CreateEntry("Document.xml").Open())
                using (var serializer = Serializer.CreateXmlStreamSerializer(stream, context))
                {
                    // Document is the root node; the document's own Serialize writes only what
                    // goes beneath it.
                    serializer.PushNode("Document");
                    document.Serialize(serializer);
                    serializer.PopNode();
                }

                context.RawData.SaveToZip(zip);
                context.DeferredData.SaveToZip(zip);
                context.ResourceTable.SaveToZip(zip);
            }

            return path;
        }

        public static T Load<T>(string path, bool tablesFromPath = false) where T : ISerializable, new()
        {
            var context = new SerializationContext();
            // With tablesFromPath, the raw data and deferred data tables open the file by its path
            // before the archive is opened here; otherwise they read from the open archive. The
            // resource table is read from the archive in both cases.
            if (tablesFromPath)
            {
                context.RawData.ReadFromZip(path);
                context.DeferredData.ReadFromZip(path);
            }

            using (var zip = new ZipArchive(File.OpenRead(path), ZipArchiveMode.Read))
            {
                if (!tablesFromPath)
                {
                    context.RawData.ReadFromZip(zip);
                    context.DeferredData.ReadFromZip(zip);
                }

                context.ResourceTable.ReadFromZip(zip);
                // Every table is filled into the context before Document.xml is read with it.
                using (var stream = zip.GetEntry("Document.xml").Open())
                    return Deserializer.CreateXmlStreamDeserializer(stream, context).Deserialize<T>();
            }
        }

        /// <summary>
        /// Writes a package by hand, as another program would: entry names and their text.
        /// </summary>
        public static string Write(params string[] namesAndTexts)
        {
            var path = NewPath();
            using (var zip = new ZipArchive(File.Create(path), ZipArchiveMode.Create))
            {
                // Arguments come in pairs: a name at each even index and its text at the next; an
                // odd count throws IndexOutOfRangeException for the last name.
                for (var i = 0; i < namesAndTexts.Length; i += 2)
                {
                    // UTF8Encoding(false) writes no byte order mark, so the text "abc" is stored
                    // as exactly the bytes 97, 98, 99.
                    using (var writer = new StreamWriter(zip.CreateEntry(namesAndTexts[i]).Open(), new UTF8Encoding(false)))
                        writer.Write(namesAndTexts[i + 1]);
                }
            }

            return path;
        }

        /// <summary>
        /// Copies the entry's content into memory through WriteObjectTo and returns it as an array.
        /// </summary>
        public static byte[] Bytes(RawDataEntry entry)
        {
            var memory = new MemoryStream();
            entry.WriteObjectTo(memory);
            return memory.ToArray();
        }
    }
}
