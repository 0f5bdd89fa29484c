/*
 * Tests raw data and deferred nodes: bytes, callback-written objects and serialized child
 * documents kept as entries of a context's raw data table beside the XML. The entries are read
 * back from a package or from an in-memory archive. RawDocument writes one node of each kind, and
 * Package saves and reloads it. Other tests drive the table directly: unique file names in the
 * archive, sharing of equal entries, references between entries, the errors of a broken package,
 * and hashing of a callback entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Xunit;

namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml.Tests
{
    public class RawDataTests
    {
        /// <summary>
        /// Writes each int as one byte, so only the low byte survives (260 would read back as 4);
        /// {4, 5} becomes the bytes 4, 5, which ReadPoints turns back into {4, 5}.
        /// </summary>
        private static readonly RawDataSerializationCallback<int[]> WritePoints = (stream, points) =>
        {
            foreach (var point in points)
                stream.WriteByte((byte)point);
        };

        private static int[] ReadPoints(RawDataEntry entry)
        {
            return Package.Bytes(entry).Select(b => (int)b).ToArray();
        }

        /// <summary>
        /// Deserialize is called once for each child node and branches on its name; it returns true
        /// for every name, so unknown nodes are skipped without error.
        /// </summary>
        private class RawDocument : ISerializable
        {
            public byte[] Blob;
            public int[] Points;
            public Sample Child;
            public IReadableNode Page;
            public readonly List<RawDataEntry> Entries = new List<RawDataEntry>();

            public void Serialize(IWritableNode node)
            {
                node.PushNode("Blob");
                node.WriteRawData("blob.bin", Blob);
                node.PopNode();
                node.PushNode("Points");
                // Unlike ShareableCallbackEntryHandsBackItsOwnObject, which passes true at this
                // position, false here means reading goes through ReadPoints and yields a new
                // array.
                node.WriteRawData(Points, "points.bin", false, WritePoints);
                node.PopNode();
                node.PushNode("Child");
                // The child is serialized with Serializer.SerializeToStream into entry child.xml
                // of category Sample, and ReadRawDataSerializable reads it back.
                node.WriteRawData(Child, (stream, child) => Serializer.SerializeToStream(stream, child), new RawDataDescriptor<Sample>("child.xml") { Category = "Sample" });
                node.PopNode();
                node.PushNode("Page");
                // The callback writes the page's nodes as deferred node page.xml; reading gets
                // them back through GetDeferredNode, with root Page holding Number 7.
                node.WriteDeferredNode("page.xml", page =>
                {
                    page.PushNode("Page");
                    page.WriteIntegerElement("Number", 7);
                    page.PopNode();
                });
                node.PopNode();
            }

            public bool Deserialize(IReadableNode node)
            {
                switch (node.Name)
                {
                    case "Blob":
                        // The entry itself is kept so the test can check its Name, and its bytes
                        // become the blob.
                        Entries.Add(node.ReadRawData());
                        Blob = Package.Bytes(Entries.Last());
                        break;
                    case "Points": Points = node.ReadRawData(ReadPoints); break;
                    case "Child": Child = node.ReadRawDataSerializable<Sample>(); break;
                    case "Page": Page = node.GetDeferredNode(); break;
                }

                return true;
            }
        }

        private static RawDocument Filled()
        {
            return new RawDocument { Blob = new byte[] { 1, 2, 3 }, Points = new[] { 4, 5 }, Child = Sample.Filled() };
        }

        [Fact]
        public void RawDataOfEveryFormReadsBackFromAPackage()
        {
            var written = Filled();

            // tablesFromPath: true makes the raw data tables read the package by its file path.
            var read = Package.Load<RawDocument>(Package.Save(written, new SerializationContext()), tablesFromPath: true);

            Assert.Equal(written.Blob, read.Blob);
            Assert.Equal("blob.bin", read.Entries.Single().Name);
            Assert.Equal(written.Points, read.Points);
            Assert.Equal(written.Child.Values, read.Child.Values);
        }

        [Fact]
        public void DeferredNodesReadBackFromAPackage()
        {
            var path = Package.Save(Filled(), new SerializationContext());

            // Both ways of loading the tables are expected to give the same page.
            foreach (var fromPath in new[] { false, true })
            {
                var page = Package.Load<RawDocument>(path, fromPath).Page;
                Assert.Equal("Page", page.Name);
                Assert.Equal(7, page.ReadNodes("Number").Single().ReadIntegerElement());
            }
        }

        [Fact]
        public void RawDataTableSavesEveryEntryAndReadsItBack()
        {
            var table = new SerializationContext().RawData;
            // Two entries share the name data.bin but hold different bytes, so both are kept.
            // Saving makes their file names unique as data.bin and data_1.bin, while the third
            // entry keeps nine. All three go under BinaryData, next to the index BinaryData.xml.
            var first = table.CreateEntry("data.bin", new byte[] { 1, 2 });
            var second = table.CreateEntry("data.bin", new byte[] { 3 });
            var third = table.CreateEntry(9, "nine", "Numbers", false, (stream, value) => stream.WriteByte((byte)value), true);

            var archive = new MemoryStream();
            // leaveOpen true keeps the MemoryStream usable, so the archive can be read back after
            // the writing ZipArchive is disposed.
            using (var zip = new ZipArchive(archive, ZipArchiveMode.Create, true))
                table.SaveToZip(zip);
            var read = new SerializationContext().RawData;
            using (var zip = new ZipArchive(archive, ZipArchiveMode.Read))
            {
                Assert.Equal(new[] { "BinaryData.xml", "BinaryData/data.bin", "BinaryData/data_1.bin", "BinaryData/nine" }, zip.Entries.Select(e => e.FullName));
                read.ReadFromZip(zip);
            }

            Assert.Equal(3, read.Count);
            foreach (var entry in new[] { first, second, third })
            {
                // Each entry is looked up by Key in the reread table and must match in bytes,
                // Name, Category and MaybeMD5.
                Assert.Equal(Package.Bytes(entry), Package.Bytes(read[entry.Key]));
                Assert.Equal(entry.Name, read[entry.Key].Name);
                Assert.Equal(entry.Category, read[entry.Key].Category);
                Assert.Equal(entry.MaybeMD5, read[entry.Key].MaybeMD5);
            }
            // An entry created from a byte array is expected to carry an MD5 after the round trip.
            Assert.NotNull(read[second.Key].MaybeMD5);
        }

        [Fact]
        public void ReferenceEntriesReadBackAndSaveAgain()
        {
            // The index lists a file entry a.bin and an entry b.bin that has no SaveName but names
            // the first by its Guid in Reference; only BinaryData/a.bin is present as a file.
            var path = Package.Write("BinaryData.xml",
                                     "<RawDataTable><Entry Guid=\"11111111111111111111111111111111\" Name=\"a.bin\" SaveName=\"a.bin\" Category=\"Text\" />" +
                                     "<Entry Guid=\"22222222222222222222222222222222\" Name=\"b.bin\" Reference=\"11111111111111111111111111111111\" Category=\"Text\" /></RawDataTable>",
                                     "BinaryData/a.bin", "abc");
            var table = new SerializationContext().RawData;
            table.ReadFromZip(path);

            var archive = new MemoryStream();
            // Saving and reading a second time checks that the reference survives a table that was
            // itself read from a package.
            using (var zip = new ZipArchive(archive, ZipArchiveMode.Create, true))
                table.SaveToZip(zip);
            var read = new SerializationContext().RawData;
            using (var zip = new ZipArchive(archive, ZipArchiveMode.Read))
                read.ReadFromZip(zip);

            // The reference is expected to read as ReferenceRawDataEntry whose Referral is the
            // very entry it names, with its own Category and the bytes of a.bin.
            var reference = Assert.IsType<ReferenceRawDataEntry>(read[new Guid("22222222222222222222222222222222")]);
            Assert.Same(read[new Guid("11111111111111111111111111111111")], reference.Referral);
            Assert.Equal("Text", reference.Category);
            Assert.Equal(new byte[] { 97, 98, 99 }, Package.Bytes(reference));
        }

        [Fact]
        public void EqualEntriesAreShared()
        {
            var table = new SerializationContext().RawData;
            var bytes = table.CreateEntry("a.bin", new byte[] { 1 });
            var comparer = StringComparer.OrdinalIgnoreCase;
            var shared = table.CreateEntry("Text", "text", null, true, (stream, text) => { }, true, comparer: comparer);

            // The same name and bytes return the existing entry, while a different name or
            // different bytes create a new one.
            Assert.Same(bytes, table.CreateEntry("a.bin", new byte[] { 1 }));
            Assert.NotSame(bytes, table.CreateEntry("b.bin", new byte[] { 1 }));
            Assert.NotSame(bytes, table.CreateEntry("a.bin", new byte[] { 2 }));
            // For callback entries the comparer decides equality of the objects, so "Text" and
            // "TEXT" are one entry under OrdinalIgnoreCase, and "Other" is not.
            Assert.Same(shared, table.CreateEntry("TEXT", "text", null, true, (stream, text) => { }, true, comparer: comparer));
            Assert.NotSame(shared, table.CreateEntry("Other", "text", null, true, (stream, text) => { }, true, comparer: comparer));
            // The five distinct entries are a.bin {1}, Text, b.bin, a.bin {2} and Other.
            Assert.Equal(5, table.Count);
        }

        [Fact]
        public void ShareableCallbackEntryHandsBackItsOwnObject()
        {
            var child = Sample.Filled();
            var points = new[] { 1, 2 };
            var context = new SerializationContext();
            var stream = new MemoryStream();
            using (var serializer = Serializer.CreateXmlStreamSerializer(stream, context))
            {
                serializer.PushNode("Document");
                serializer.PushNode("Child");
                // Reading back in the same context is expected to return the written child and
                // points themselves, not copies; the read callback for points throws if it is ever
                // called.
                serializer.WriteRawData(child, (s, c) => Serializer.SerializeToStream(s, c), new RawDataDescriptor<Sample>("child.xml", EqualityComparer<Sample>.Default));
                serializer.PopNode();
                serializer.PushNode("Points");
                serializer.WriteRawData(points, "points.bin", true, WritePoints);
                serializer.PopNode();
                serializer.PopNode();
            }

            stream.Position = 0;
            // The reader uses the same context as the writer, whose table holds the entries just
            // created.
            var nodes = Deserializer.CreateXmlStreamDeserializer(stream, context).ReadNodes().ToArray();

            Assert.Same(child, nodes[0].ReadRawDataSerializable<Sample>());
            Assert.Same(points, nodes[1].ReadRawData<int[]>(entry => throw new InvalidOperationException("not called for a shareable entry")));
        }

        [Fact]
        public void MissingEntryFileOrNoZipFileThrows()
        {
            // The index names gone.bin, but no BinaryData/gone.bin entry is written.
            var path = Package.Write("BinaryData.xml", "<RawDataTable><Entry Guid=\"11111111111111111111111111111111\" Name=\"gone.bin\" SaveName=\"gone.bin\" /></RawDataTable>");

            // the entries are read in parallel, which gathers the errors of every thread
            var error = Assert.Throws<AggregateException>(() => new SerializationContext().RawData.ReadFromZip(path));
            // Every gathered error is expected to be KeyNotFoundException.
            Assert.All(error.Flatten().InnerExceptions, e => Assert.IsType<KeyNotFoundException>(e));

            // a file that is no zip archive is let go again
            File.WriteAllText(path, "no zip");
            Assert.Throws<InvalidDataException>(() => new SerializationContext().RawData.ReadFromZip(path));
            // FileShare.None fails if any handle to the file is still open, so this line checks
            // that ReadFromZip closed it.
            File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        }

        [Fact]
        public void CallbackEntryGivesItsBufferAfterComputeMD5()
        {
            // With md5able: true, ComputeMD5 hashes the callback's output, and the buffer is then
            // expected to hold the same bytes 7, 8 that WriteObjectTo writes.
            var entry = new SerializationContext().RawData.CreateEntry(new[] { 7, 8 }, "points.bin", null, false, WritePoints, true, md5able: true);

            Assert.NotNull(entry.ComputeMD5());
            var buffer = entry.GetSerializedObjectBuffer();

            var memory = new MemoryStream();
            buffer.Buffer.ToStream().CopyTo(memory);
            Assert.Equal(new byte[] { 7, 8 }, memory.ToArray());
            Assert.Equal(new byte[] { 7, 8 }, Package.Bytes(entry));
        }
    }
}
