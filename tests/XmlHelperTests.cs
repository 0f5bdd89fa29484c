/*
 * Tests SerializationHelper's XML cloning and its writing of objects to a stream, to text or to an
 * XmlDocument. It also tests reading them back from a stream, a string, a TextReader or an
 * XmlReader. Plain and Gauge are public classes with public fields, and XmlInclude declares Gauge
 * as a known subtype of Plain. The second test also fixes what happens on null, empty and
 * truncated input.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Xunit;

namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml.Tests
{
    /// <summary>
    /// GetXMLDocument(new Gauge(), typeof(Plain)) below relies on this attribute to write a Gauge
    /// through Plain.
    /// </summary>
    [XmlInclude(typeof(Gauge))]
    public class Plain
    {
        public string Name;
        public int Size;
    }

    public class Gauge : Plain
    {
    }

    public class XmlHelperTests
    {
        [Fact]
        public void XmlCloneCopiesObjects()
        {
            var plain = new Plain { Name = "gauge", Size = 4 };

            var clone = SerializationHelper.XmlClone(plain);
            var target = new Sample();
            // The two-argument overload copies into the given existing target instead of returning
            // a new object.
            SerializationHelper.XmlClone(Sample.Filled(), target);

            Assert.NotSame(plain, clone);
            Assert.Equal(new object[] { "gauge", 4 }, new object[] { clone.Name, clone.Size });
            Assert.Equal(Sample.Filled().Values, target.Values);
            // A null source gives null rather than an exception.
            Assert.Null(SerializationHelper.XmlClone((object)null));
        }

        [Fact]
        public void XmlTextDocumentsAndObjects()
        {
            var plain = new Plain { Name = "gauge", Size = 4 };
            var stream = new MemoryStream();
            SerializationHelper.WriteXML(stream, plain);
            var xml = SerializationHelper.GetXML(plain);

            // The root element is named after the class and is followed by a space, so the text
            // starts with "<Plain ".
            Assert.StartsWith("<Plain ", xml);
            Assert.Equal("gauge", SerializationHelper.GetXMLDocument(plain).DocumentElement["Name"].InnerText);
            // Passing typeof(Plain) writes the Gauge under the base root name Plain.
            Assert.Equal("Plain", SerializationHelper.GetXMLDocument(new Gauge(), typeof(Plain)).DocumentElement.Name);
            // Rewound so that GetObject reads from the start of what WriteXML wrote.
            stream.Position = 0;
            Assert.Equal(4, SerializationHelper.GetObject<Plain>(stream).Size);
            Assert.Equal("gauge", SerializationHelper.GetObject<Plain>(xml).Name);
            Assert.Equal("gauge", SerializationHelper.GetObject<Plain>(new StringReader(xml)).Name);
            Assert.Equal("gauge", SerializationHelper.GetObject<Plain>(XmlReader.Create(new StringReader(xml))).Name);
            Assert.Equal("gauge", ((Plain)SerializationHelper.GetObject(typeof(Plain), xml)).Name);

            // Null input gives empty text and a document without a root element, and empty sources
            // give null. Truncated XML throws InvalidOperationException, and a null type passed to
            // the repository throws ArgumentNullException.
            Assert.Equal("", SerializationHelper.GetXML(null));
            Assert.Null(SerializationHelper.GetXMLDocument(null).DocumentElement);
            Assert.Null(SerializationHelper.GetObject<Plain>((Stream)null));
            Assert.Null(SerializationHelper.GetObject<Plain>(""));
            Assert.Null(SerializationHelper.GetObject(typeof(Plain), ""));
            Assert.Throws<InvalidOperationException>(() => SerializationHelper.GetObject<Plain>("<Plain>"));
            Assert.Throws<ArgumentNullException>(() => XmlSerializerRepository.GetXmlSerializer(null));
        }
    }
}
