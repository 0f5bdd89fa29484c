/*
 * Tests the node-based writers and readers behind Serializer and Deserializer, both over XML
 * streams and over a shared in-memory state. ToXml, Text and FromXml are helpers that turn an
 * ISerializable into XML text and back, and the other test classes reuse Text. The tests cover
 * round trips of a filled Sample and reading hand-written XML through IReadableNode. They also
 * cover copying a parsed tree into another writer and the exceptions for a missing attribute or a
 * read of the wrong type.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml.Tests
{
    public class XmlSerializationTests
    {
        internal static string ToXml<T>(T item) where T : ISerializable
        {
            using (var stream = new MemoryStream())
            {
                // The text is taken out before the using block disposes the stream.
                Serializer.SerializeToStream(stream, item);
                return Text(stream);
            }
        }

        internal static string Text(MemoryStream stream)
        {
            // ToArray copies all written bytes regardless of Position, so no rewinding is needed
            // after writing. A fresh stream is then decoded by StreamReader with its default UTF-8
            // handling.
            return new StreamReader(new MemoryStream(stream.ToArray())).ReadToEnd();
        }

        internal static T FromXml<T>(string xml) where T : ISerializable, new()
        {
            // The text is encoded as UTF-8 bytes for the stream deserializer.
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
            {
                return DeserializerExtensions.DeserializeFromXmlStream<T>(stream);
            }
        }

        [Fact]
        public void EveryWriterReadsBackThroughXml()
        {
            var written = Sample.Filled();

            var xml = ToXml(written);
            var read = FromXml<Sample>(xml);

            // Leading and trailing spaces are kept by marking the element with xml:space set to
            // preserve.
            Assert.Contains("<Text xml:space=\"preserve\">  padded text  </Text>", xml);
            Assert.Equal(written.Values, read.Values);
            Assert.Equal(written.Values, read.AsAttributes.Values);
            var formatted = new MemoryStream();
            // With formatted set to true, child elements are indented by two spaces on new lines,
            // and the output still reads back to the same values.
            Serializer.SerializeToStream(formatted, written, formatted: true);
            Assert.Contains("\n  <Flag>True</Flag>", Text(formatted));
            Assert.Equal(written.Values, FromXml<Sample>(Text(formatted)).Values);
            var version = typeof(Serializer).Assembly.GetName().Version;
            // The read object records the writer's assembly version in its Begin and End calls.
            // Between them it records one call per value, in the order the values were written.
            Assert.Equal(new[] { "Begin " + version, "Text", "Flag", "Number", "Real", "Id", "Shape", "Time", "Attributes", "End " + version }, read.Calls);
        }

        [Fact]
        public void ReadsHandWrittenXml()
        {
            // The Type attribute names Sample, so DeserializeFromTypeInfo can create one. The
            // children cover an empty node, nesting with an attribute, and lists of strings,
            // integers, doubles and GUIDs.
            var xml = "<Root Type=\"" + String2Type.TypeToString(typeof(Sample)) + "\">" +
                      "<Empty/><Nested A=\"1\"><Inner><Flag>true</Flag></Inner><Other/></Nested>" +
                      "<Strings><S>a</S><S>b</S></Strings><Integers><I>1</I><I>-2</I></Integers>" +
                      "<Doubles><D>0.5</D></Doubles><Guids><G>0f8fad5bd9cb469fa16570867728950e</G></Guids></Root>";

            var root = Deserializer.CreateXmlStreamDeserializer(xml);

            Assert.Equal("Root", root.Name);
            Assert.Equal(new[] { "Empty", "Nested", "Strings", "Integers", "Doubles", "Guids" }, root.ReadNodes().Select(n => n.Name));
            var empty = root.ReadNodes("Empty").Single();
            Assert.True(empty.IsEmpty);
            Assert.Empty(empty.ReadNodes());
            var nested = root.ReadNodes("Nested").Single();
            Assert.True(nested.HasAttribute("A"));
            Assert.False(nested.HasAttribute("B"));
            // A direct child of the root reports a depth of 1.
            Assert.Equal(1, nested.Depth);
            Assert.Equal("Inner", nested.ReadNodes("Inner").Single().Name);
            // A nested node can be deserialized on its own, and here Inner supplies only the Flag
            // element.
            Assert.True(nested.ReadNodes("Inner").Single().Deserialize<Sample>().Flag);
            Assert.Equal(new[] { "a", "b" }, root.ReadNodes("Strings").Single().ReadStringElementList());
            Assert.Equal(new[] { 1, -2 }, root.ReadNodes("Integers").Single().ReadIntegerElementList());
            Assert.Equal(new[] { 0.5 }, root.ReadNodes("Doubles").Single().ReadDoubleElementList());
            // The GUID is read from its 32-digit form without hyphens.
            Assert.Equal(new[] { new Guid("0f8fad5b-d9cb-469f-a165-70867728950e") }, root.ReadNodes("Guids").Single().ReadGuidElementList());
            Assert.Equal(String2Type.TypeToString(typeof(Sample)), root.ReadTypeString());
            // A node without a Type attribute gives an empty string, not null.
            Assert.Equal("", nested.ReadTypeString());
            Assert.IsType<Sample>(root.DeserializeFromTypeInfo<Sample>());
        }

        [Fact]
        public void InMemorySerializerAndDeserializerShareAState()
        {
            var written = Sample.Filled();
            // The serializer fills this state and the deserializer then reads the same object,
            // with no XML text in between.
            var state = new InMemoryState();

            using (var serializer = Serializer.CreateInMemorySerializer(state))
                written.Serialize(serializer);
            var read = Deserializer.CreateInMemoryDeserializer(state).Deserialize<Sample>();

            Assert.Equal(written.Values, read.Values);
            Assert.Equal(written.Values, read.AsAttributes.Values);
        }

        [Fact]
        public void CopyToWritesTheSameTreeIntoAnotherWriter()
        {
            var written = Sample.Filled();
            var source = Deserializer.CreateXmlStreamDeserializer(ToXml(written));

            string copy;
            using (var stream = new MemoryStream())
            {
                using (var serializer = Serializer.CreateXmlStreamSerializer(stream))
                    source.CopyTo(serializer);
                copy = Text(stream);
            }
            var read = FromXml<Sample>(copy);

            Assert.Equal(written.Values, read.Values);
            Assert.Equal(written.Values, read.AsAttributes.Values);
        }

        [Fact]
        public void MissingAttributesAndMismatchedTypesThrow()
        {
            var node = Deserializer.CreateXmlStreamDeserializer("<Root/>");
            // Reading an absent attribute throws InvalidOperationException whose message starts
            // with "Unknown attribute".
            var missing = Assert.Throws<InvalidOperationException>(() => node.ReadIntegerAttribute("Number"));
            Assert.StartsWith("Unknown attribute", missing.Message);

            var state = new InMemoryState();
            using (var serializer = Serializer.CreateInMemorySerializer(state))
                serializer.WriteIntegerElement("Number", 1);
            var number = Deserializer.CreateInMemoryDeserializer(state).ReadNodes().Single();
            // The node was written as an integer element, so reading it as a string throws
            // NodeDataTypeMismatchException instead of converting it.
            Assert.Throws<NodeDataTypeMismatchException>(() => number.ReadStringElement());
        }
    }
}
