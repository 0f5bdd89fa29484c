using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Xunit;
using Zenlelio.WELVIREL.PiWeb.Common.ProgressNotification;

namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml.Tests
{
    // A resource serializer type, without and with an equality comparer type.
    [ResourceSerializable(typeof(Pen), typeof(PenSerializer))]
    public class Pen
    {
        public string Name;
    }

    /// <summary>
    /// With NameComparer, Fonts whose names differ only in case share one table entry.
    /// </summary>
    [ResourceSerializable(typeof(Font), typeof(FontSerializer), typeof(NameComparer))]
    public class Font : Pen
    {
    }

    // Method names on the resource type, without and with an equality comparer type.
    [ResourceSerializable(typeof(Brush))]
    public class Brush : Pen
    {
        /// <summary>
        /// Without method names, the attribute uses Serialize and Deserialize on the resource type
        /// itself; Deserialize is static because no instance exists while reading.
        /// </summary>
        public void Serialize(IWritableNode node) => node.WriteStringAttribute("Name", Name);
        public static Brush Deserialize(IReadableNode node) => new Brush { Name = node.ReadStringAttribute("Name") };
    }

    /// <summary>
    /// "Write" and "Read" replace the default method names; the comparer makes Markers "x" and "X"
    /// share one entry.
    /// </summary>
    [ResourceSerializable(typeof(Marker), "Write", "Read", typeof(NameComparer))]
    public class Marker : Pen
    {
        public void Write(IWritableNode node) => node.WriteStringAttribute("Name", Name);
        public static Marker Read(IReadableNode node) => new Marker { Name = node.ReadStringAttribute("Name") };
    }

    public class PenSerializer : IResourceSerializer<Pen>
    {
        public void Serialize(IWritableNode node, Pen value) => node.WriteStringAttribute("Name", value.Name);
        public Pen Deserialize(IReadableNode node) => new Pen { Name = node.ReadStringAttribute("Name") };
    }

    public class FontSerializer : IResourceSerializer<Font>
    {
        public void Serialize(IWritableNode node, Font value) => node.WriteStringAttribute("Name", value.Name);
        public Font Deserialize(IReadableNode node) => new Font { Name = node.ReadStringAttribute("Name") };
    }

    /// <summary>
    /// Names compare ignoring case, and the hash uses the invariant upper-case name so that equal
    /// names hash alike.
    /// </summary>
    public class NameComparer : IEqualityComparer<Font>, IEqualityComparer<Marker>
    {
        public bool Equals(Font x, Font y) => string.Equals(x.Name, y.Name, StringComparison.OrdinalIgnoreCase);
        public int GetHashCode(Font obj) => obj.Name.ToUpperInvariant().GetHashCode();
        public bool Equals(Marker x, Marker y) => string.Equals(x.Name, y.Name, StringComparison.OrdinalIgnoreCase);
        public int GetHashCode(Marker obj) => obj.Name.ToUpperInvariant().GetHashCode();
    }

    public class ResourceTests
    {
        /// <summary>Two resources of each type, equal by name but not the same instance.</summary>
        public class Drawing : ISerializable
        {
            public readonly List<Pen> Items = new List<Pen>();

            /// <summary>
            /// Pens and Brushes have no comparer, so each pair gives two entries; Fonts and Markers
            /// differ only in case, so each pair gives one.
            /// </summary>
            public static Drawing Filled()
            {
                var drawing = new Drawing();
                drawing.Items.AddRange(new Pen[] { new Pen { Name = "red" }, new Pen { Name = "red" }, new Font { Name = "Arial" }, new Font { Name = "ARIAL" } });
                drawing.Items.AddRange(new Pen[] { new Brush { Name = "dots" }, new Brush { Name = "dots" }, new Marker { Name = "x" }, new Marker { Name = "X" } });
                return drawing;
            }

            public string[] Names => Items.Select(item => item.GetType().Name + " " + item.Name).ToArray();

            public void Serialize(IWritableNode node)
            {
                foreach (var item in Items)
                {
                    // The element name is the runtime type name, which Deserialize switches on to
                    // pick the type to read.
                    node.PushNode(item.GetType().Name);
                    // Each case passes the static type, which picks that type's table; a Font sent
                    // through the default branch would go in as a Pen.
                    switch (item)
                    {
                        case Font font: node.WriteResource(font); break;
                        case Brush brush: node.WriteResource(brush); break;
                        case Marker marker: node.WriteResource(marker); break;
                        default: node.WriteResource(item); break;
                    }
                    node.PopNode();
                }
            }

            /// <summary>
            /// Unknown node names are skipped, and true is still returned.
            /// </summary>
            public bool Deserialize(IReadableNode node)
            {
                switch (node.Name)
                {
                    case "Pen": Items.Add(node.ReadResource<Pen>()); break;
                    case "Font": Items.Add(node.ReadResource<Font>()); break;
                    case "Brush": Items.Add(node.ReadResource<Brush>()); break;
                    case "Marker": Items.Add(node.ReadResource<Marker>()); break;
                }

                return true;
            }
        }

        /// <summary>
        /// Fonts and Markers read back with the first written name, e.g. "ARIAL" comes back as
        /// "Arial", because both share one entry.
        /// </summary>
        private static readonly string[] SharedNames = { "Pen red", "Pen red", "Font Arial", "Font Arial", "Brush dots", "Brush dots", "Marker x", "Marker x" };

        /// <summary>
        /// Returns the ResId attribute of each child of the root, in document order.
        /// </summary>
        private static string[] ResIds(string xml)
        {
            return Deserializer.CreateXmlStreamDeserializer(xml).ReadNodes().Select(n => n.ReadStringAttribute("ResId")).ToArray();
        }

        /// <summary>
        /// The context collects the written resources in its ResourceTable instead of writing them
        /// into the nodes.
        /// </summary>
        private static string Write(Drawing drawing, SerializationContext context)
        {
            var stream = new MemoryStream();
            using (var serializer = Serializer.CreateXmlStreamSerializer(stream, context))
            {
                serializer.PushNode("Drawing");
                drawing.Serialize(serializer);
                serializer.PopNode();
            }

            return XmlSerializationTests.Text(stream);
        }

        [Fact]
        public void ResourcesGoIntoTheTableOncePerComparer()
        {
            var context = new SerializationContext();
            var written = Drawing.Filled();

            var xml = Write(written, context);
            var read = Deserializer.CreateXmlStreamDeserializer(xml, context).Deserialize<Drawing>();

            // ResId is "table:entry"; tables are numbered per type in order of first write (Pen 0,
            // Font 1, Brush 2, Marker 3), and comparer-equal resources reuse one entry.
            Assert.Equal(new[] { "0:0", "0:1", "1:0", "1:0", "2:0", "2:1", "3:0", "3:0" }, ResIds(xml));
            Assert.Equal(SharedNames, read.Names);
            // Reading with the same context returns the instance held in the table, the first Font
            // written, not a new one.
            Assert.Same(written.Items[2], read.Items[3]);
            // One table per resource type: Pen, Font, Brush, Marker.
            Assert.Equal(4, context.ResourceTable.Count);
        }

        [Fact]
        public void EmbeddedResourcesAreWrittenIntoTheNode()
        {
            var written = Drawing.Filled();
            var stream = new MemoryStream();

            // Embedded resources carry no ResId, so names come back as written, "ARIAL" and "X"
            // included.
            Serializer.SerializeToStream(stream, written, ResourceHandling.EmbedResources);
            stream.Position = 0;
            var read = DeserializerExtensions.DeserializeFromXmlStream<Drawing>(stream);

            // Text copies the whole buffer, so the stream position left by reading does not
            // matter.
            Assert.DoesNotContain("ResId", XmlSerializationTests.Text(stream));
            Assert.Equal(written.Names, read.Names);
        }

        /// <summary>
        /// Returns itself as the scope, so Open counts scopes pushed but not yet disposed.
        /// </summary>
        private class CountingNotifier : INotifier, IDisposable
        {
            public int Pushed;
            public int Open;

            public IDisposable PushScope(double range, double start = 0, int steps = 1)
            {
                Pushed++;
                Open++;
                return this;
            }

            public void Dispose() => Open--;
        }

        [Fact]
        public void ResourceTablesReadBackFromAPackage()
        {
            var context = new SerializationContext();
            var written = Drawing.Filled();

            var read = Package.Load<Drawing>(Package.Save(written, context));

            Assert.Equal(SharedNames, read.Names);
            // Both Fonts point to one table entry, so after loading they are one instance.
            Assert.Same(read.Items[2], read.Items[3]);
            var notifier = new CountingNotifier();
            // Update mode on a MemoryStream needs it readable, writable and seekable.
            using (var zip = new ZipArchive(new MemoryStream(), ZipArchiveMode.Update))
            {
                context.ResourceTable.SaveToZip(zip, notifier);
                Assert.NotNull(zip.GetEntry("Resources.xml"));
            }
            // One scope for the whole save plus one per table; there are 4 tables but 6 entries.
            Assert.Equal(1 + 4, notifier.Pushed);
            // Every pushed scope has been disposed.
            Assert.Equal(0, notifier.Open);
        }

        [Fact]
        public void ResourceTableFactoryIsSerializable()
        {
            var context = new SerializationContext();
            var xml = Write(Drawing.Filled(), context);
            var stream = new MemoryStream();

            Serializer.SerializeToStream(stream, context.ResourceTable);
            stream.Position = 0;
            var read = DeserializerExtensions.DeserializeFromXmlStream<ResourceTableFactory>(stream);

            Assert.Equal(4, read.Count);
            var ids = ResIds(xml);
            // ids[1] is "0:1", the second Pen; ids[3] is "1:0", the shared Font; ids[7] is "3:0",
            // the shared Marker.
            Assert.Equal("red", read.GetResource<Pen>(ResourceRef.Parse(ids[1])).Name);
            Assert.Equal("Arial", read.GetResource<Font>(ResourceRef.Parse(ids[3])).Name);
            Assert.Equal("x", read.GetResource<Marker>(ResourceRef.Parse(ids[7])).Name);
        }

        [Fact]
        public void ResourceErrors()
        {
            var table = new SerializationContext().ResourceTable;
            table.AddResource(new Pen { Name = "red" });

            // A type without ResourceSerializable cannot be added.
            Assert.Throws<InvalidOperationException>(() => table.AddResource("no resource attribute"));
            // Table index 9 does not exist; in the next line entry 9 is beyond the single Pen
            // entry.
            Assert.Throws<ArgumentException>(() => table.GetResource<Pen>(new ResourceRef(9, 0)));
            Assert.Throws<ArgumentException>(() => table.GetResource<Pen>(new ResourceRef(0, 9)));
            // The serializer must serialize the resource type, and the comparer must compare it.
            Assert.Throws<InvalidCastException>(() => new ResourceSerializableAttribute(typeof(Pen), typeof(FontSerializer)));
            Assert.Throws<InvalidCastException>(() => new ResourceSerializableAttribute(typeof(Pen), typeof(PenSerializer), typeof(NameComparer)));
        }
    }
}
