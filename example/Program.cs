/*
 * Builds a report, writes it as formatted XML into a ZIP entry, and saves the context's raw data
 * into the same archive. It then reads the report back with a second context and prints each
 * field. The same SerializationContext must be used for writing the XML and for saving raw data.
 * On reading, raw data is loaded into the new context before the XML entry is deserialized.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml.Example
{
    /// <summary>
    /// Writes a small report into a ZIP package, reads it back and prints what it read.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // Exactly one argument, the ZIP path, is accepted; anything else prints usage and
            // exits with code 1.
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- PATH.zip");
                return 1;
            }

            var path = args[0];
            var report = new Report { Title = "Bore gauge", Pages = 3, Created = new DateTime(2026, 12, 10, 9, 30, 0, DateTimeKind.Utc), Logo = Encoding.UTF8.GetBytes("PNG bytes") };

            var context = new SerializationContext();
            // File.Create replaces any existing file, and the archive disposes the file stream
            // when it is disposed.
            using (var zip = new ZipArchive(File.Create(path), ZipArchiveMode.Create))
            {
                using (var stream = zip.CreateEntry("Report.xml").Open())
                using (var serializer = Serializer.CreateXmlStreamSerializer(stream, context, formatted: true))
                {
                    serializer.PushNode("Report");
                    report.Serialize(serializer);
                    serializer.PopNode();
                }

                // This runs after the XML entry's stream is closed, and it uses the same context
                // the serializer wrote into.
                context.RawData.SaveToZip(zip);
            }

            var readContext = new SerializationContext();
            // The raw data is read from the finished file on disk, so the write archive must
            // already be disposed.
            readContext.RawData.ReadFromZip(path);
            Report read;
            using (var zip = new ZipArchive(File.OpenRead(path), ZipArchiveMode.Read))
            using (var stream = zip.GetEntry("Report.xml").Open())
                read = Deserializer.CreateXmlStreamDeserializer(stream, readContext).Deserialize<Report>();

            Console.WriteLine($"Wrote {path}; read back:");
            Console.WriteLine($"  Title:   {read.Title}");
            Console.WriteLine($"  Pages:   {read.Pages}");
            Console.WriteLine($"  Created: {read.Created:u}");
            Console.WriteLine($"  Logo:    {read.LogoName}, {read.Logo.Length} bytes: {Encoding.UTF8.GetString(read.Logo)}");
            return 0;
        }
    }

    internal class Report : ISerializable
    {
        public string Title;
        public int Pages;
        public DateTime Created;
        public byte[] Logo;
        public string LogoName;

        /// <summary>
        /// The node names written here ("Header", "Created", "Logo") are the ones Deserialize
        /// matches on.
        /// </summary>
        public void Serialize(IWritableNode node)
        {
            node.PushNode("Header");
            node.WriteStringAttribute("Title", Title);
            node.WriteIntegerAttribute("Pages", Pages);
            node.PopNode();
            node.WriteDateTimeElement("Created", Created);
            node.PushNode("Logo");
            node.WriteRawData("logo.png", Logo);
            node.PopNode();
        }

        /// <summary>
        /// Each incoming node is handled by name, and any name not written by Serialize returns
        /// false.
        /// </summary>
        public bool Deserialize(IReadableNode node)
        {
            switch (node.Name)
            {
                case "Header":
                    Title = node.ReadStringAttribute("Title");
                    Pages = node.ReadIntegerAttribute("Pages");
                    return true;
                case "Created":
                    Created = node.ReadDateTimeElement();
                    return true;
                case "Logo":
                    var entry = node.ReadRawData();
                    LogoName = entry.Name;
                    // The raw entry is copied into memory so that Logo holds its bytes as an
                    // array.
                    var memory = new MemoryStream();
                    entry.WriteObjectTo(memory);
                    Logo = memory.ToArray();
                    return true;
                default:
                    return false;
            }
        }
    }
}
