/*
 * Round-trips sorted sets through XML using SortedSetSerializer and a small string-based element
 * serializer. WriteAndRead puts the output under a Root node and disposes the writer. It then
 * reparses the stream text, so Deserialize starts from that root. The tests check the element
 * names and that the read set comes back sorted, both with and without a wrapping node.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml.Tests
{
    public class SortedSetSerializerTests
    {
        /// <summary>
        /// Each element is written as a string element named by SerializeAs and converted back with
        /// Convert.ChangeType. T must therefore be convertible from its string form, as int and
        /// string are.
        /// </summary>
        private class ElementSerializer<T> : ISerializer
        {
            public string SerializeAs { get; set; } = "Item";
            public Type ObjectType => typeof(T);
            public void Serialize(IWritableNode node, object obj) => node.WriteStringElement(SerializeAs, obj.ToString());
            public object Deserialize(IReadableNode node) => Convert.ChangeType(node.ReadStringElement(), typeof(T));
        }

        private static IReadableNode WriteAndRead(SortedSetSerializer serializer, object set)
        {
            var stream = new MemoryStream();
            // The stream is parsed only after this block disposes the writer.
            using (var writer = Serializer.CreateXmlStreamSerializer(stream))
            {
                writer.PushNode("Root");
                serializer.Serialize(writer, set);
                writer.PopNode();
            }

            return Deserializer.CreateXmlStreamDeserializer(XmlSerializationTests.Text(stream));
        }

        [Fact]
        public void SortedSetRoundTripsThroughXml()
        {
            var serializer = new SortedSetSerializer("Numbers", new ElementSerializer<int>());

            // The values are inserted as 30, 1, 2, but the set holds and returns them as 1, 2, 30.
            var root = WriteAndRead(serializer, new SortedSet<int> { 30, 1, 2 });
            var read = (SortedSet<int>)serializer.Deserialize(root);

            // With the node name shown, a single Numbers node holds three elements. Each is named
            // NumbersItem, which is the node name followed by SerializeAs.
            Assert.Equal(new[] { "NumbersItem", "NumbersItem", "NumbersItem" }, root.ReadNodes("Numbers").Single().ReadNodes().Select(n => n.Name));
            Assert.Equal(new[] { 1, 2, 30 }, read);
        }

        [Fact]
        public void HiddenNodeNameWritesTheElementsIntoTheNode()
        {
            // HideNodeName leaves out the wrapping Names node, so the elements sit directly under
            // Root. They still keep the Names prefix, as the assertions below expect.
            var serializer = new SortedSetSerializer("Names", new ElementSerializer<string>()) { HideNodeName = true };

            var root = WriteAndRead(serializer, new SortedSet<string> { "b", "a" });
            var read = (SortedSet<string>)serializer.Deserialize(root);

            Assert.Equal(new[] { "NamesItem", "NamesItem" }, root.ReadNodes().Select(n => n.Name));
            Assert.Equal(new[] { "a", "b" }, read);
        }
    }
}
