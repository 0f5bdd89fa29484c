/*
 * Tests of SerializationContext through written and reread XML: values that implement
 * ISerializableValue, the version written with an element, and a child context made with its own
 * instance resolver. Each test builds nodes through Read, which writes into memory and returns a
 * deserializer root bound to the test's context. The assertions then check what reading through
 * that same context returns.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using Zenlelio.WELVIREL.PiWeb.Common.Components;

namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml.Tests
{
    /// <summary>
    /// Writes itself as one invariant string "X;Y" and parses it back by splitting at ';'; for
    /// example, X = 1 and Y = 2 give "1;2".
    /// </summary>
    public class Point : ISerializableValue
    {
        public int X;
        public int Y;

        public void ParseInvariantString(string value)
        {
            // Text without ';' throws IndexOutOfRangeException at parts[1], and a part that is no
            // integer makes int.Parse throw FormatException.
            var parts = value.Split(';');
            X = int.Parse(parts[0]);
            Y = int.Parse(parts[1]);
        }

        public string ToInvariantString() => X + ";" + Y;
    }

    /// <summary>
    /// Adds nothing to Point; it is only a second type, so a test can ask for the same text as
    /// another type and expect InvalidOperationException.
    /// </summary>
    public class Size : Point
    {
    }

    public class ContextTests
    {
        /// <summary>
        /// Writes through write into a fresh MemoryStream, disposes the serializer, rewinds, and
        /// returns a deserializer over the same bytes that uses context. The stream is left open
        /// because the returned reader still reads from it.
        /// </summary>
        private static IReadableNode Read(SerializationContext context, Action<IWritableNode> write)
        {
            var stream = new MemoryStream();
            using (var serializer = Serializer.CreateXmlStreamSerializer(stream))
                write(serializer);
            // Without the rewind the deserializer would start at the end of the written data.
            stream.Position = 0;
            return Deserializer.CreateXmlStreamDeserializer(stream, context);
        }

        [Fact]
        public void SerializableValuesReadBackThroughTheContextsCache()
        {
            var context = new SerializationContext();
            var root = Read(context, node =>
            {
                node.PushNode("Root");
                node.PushNode("Node");
                // The same point is written once as attribute At of the first Node and once as the
                // content of a second Node.
                node.WriteSerializableAttribute("At", new Point { X = 1, Y = 2 });
                node.PopNode();
                node.WriteSerializableElement("Node", new Point { X = 1, Y = 2 });
                node.PopNode();
            });
            var nodes = root.ReadNodes().ToArray();

            var attribute = nodes[0].ReadSerializableAttribute<Point>("At");
            Assert.Equal(new[] { 1, 2 }, new[] { attribute.X, attribute.Y });
            // Reading the same text as the same type is expected to return the very instance read
            // first; asking for it as Size is expected to throw.
            Assert.Same(attribute, nodes[1].ReadSerializableElement<Point>());
            Assert.Throws<InvalidOperationException>(() => nodes[1].ReadSerializableElement<Size>());
        }

        [Fact]
        public void VersionWrittenWithTheElementReachesTheReader()
        {
            var context = new SerializationContext();
            var root = Read(context, node =>
            {
                node.WriteStartElementWithVersion("Document", new Version(3, 1));
                node.WriteIntegerElement("Number", 4);
                node.PopNode();
            });

            // The version is read from attribute Version of Document and set before Deserialize,
            // because Sample records the version it receives; the expected calls are Begin 3.1,
            // Number, End 3.1.
            context.SetVersion(new Version(root.ReadStringAttribute("Version")));
            var read = root.Deserialize<Sample>();

            Assert.Equal(new Version(3, 1), root.ReadNodes().Single().Version);
            Assert.Equal(new[] { "Begin 3.1", "Number", "End 3.1" }, read.Calls);
            Assert.Equal(4, read.Number);
            // After 3.1 has been set, setting 3.2 on the same context is expected to throw
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => context.SetVersion(new Version(3, 2)));
        }

        /// <summary>
        /// Returns its one Sample for any requested type, so the test can tell that deserialization
        /// obtained its object through this resolver.
        /// </summary>
        private class FixedResolver : IInstanceResolver
        {
            public readonly Sample Instance = new Sample();

            public object Resolve(Type type) => Instance;
        }

        [Fact]
        public void NewContextSharesTablesAndResolvesThroughItsResolver()
        {
            var context = new SerializationContext();
            var resolver = new FixedResolver();

            // The child is expected to share the raw data, deferred data and resource tables of
            // context by reference, and CreateNewContext(null) is expected to throw
            // ArgumentNullException.
            var child = context.CreateNewContext(resolver);
            var root = Read(child, node =>
            {
                node.PushNode("Root");
                // The type of Sample is written on Root so that DeserializeFromTypeInfo can later
                // ask the child's resolver for an instance.
                node.WriteTypeInfo(typeof(Sample));
                node.WriteIntegerElement("Number", 5);
                node.PopNode();
            });

            Assert.Same(context.RawData, child.RawData);
            Assert.Same(context.DeferredData, child.DeferredData);
            Assert.Same(context.ResourceTable, child.ResourceTable);
            Assert.Same(resolver.Instance, root.DeserializeFromTypeInfo<Sample>());
            Assert.Equal(5, resolver.Instance.Number);
            Assert.Throws<ArgumentNullException>(() => context.CreateNewContext(null));
        }
    }
}
