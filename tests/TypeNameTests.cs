/*
 * Tests String2Type, which converts between types and strings made of an assembly name, a colon
 * and the full type name. It also covers how SerializationTypeMapping changes written names and
 * how mapped, deleted and unknown names are looked up. For a given name, StringToType either
 * returns the type, returns null for a name treated as deleted, or throws TypeLoadException.
 */
using System;
using Xunit;

namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml.Tests
{
    /// <summary>
    /// Because of this mapping, Renamed is written under Sample's name, and the second test relies
    /// on that.
    /// </summary>
    [SerializationTypeMapping(typeof(Sample))]
    public class Renamed
    {
    }

    public class TypeNameTests
    {
        /// <summary>
        /// Every type string for types in this test assembly is expected to start with this text
        /// before the colon.
        /// </summary>
        private const string Assembly = "Zenlelio.WELVIREL.PiWeb.Serialization.Xml.Tests";

        [Fact]
        public void TypeNamesRoundTrip()
        {
            var name = String2Type.TypeToString(typeof(Sample));

            Assert.Equal(Assembly + ":Zenlelio.WELVIREL.PiWeb.Serialization.Xml.Tests.Sample", name);
            Assert.Equal(typeof(Sample), String2Type.StringToType(name));
            Assert.Equal(typeof(string), String2Type.StringToType("System.String"));
            // For a name produced by TypeToString, GetCachedType returns the very same Type object
            // as typeof.
            Assert.Same(typeof(Sample), new SerializationContext().GetCachedType(name));
        }

        [Fact]
        public void MappingAttributeChangesTheWrittenNameUnlessIgnored()
        {
            Assert.Equal(Assembly + ":Zenlelio.WELVIREL.PiWeb.Serialization.Xml.Tests.Sample", String2Type.TypeToString(typeof(Renamed)));
            // Passing true ignores the mapping and writes Renamed's own name. The following call
            // shows the mapping applies again afterwards, so the flag does not persist.
            Assert.Equal(Assembly + ":Zenlelio.WELVIREL.PiWeb.Serialization.Xml.Tests.Renamed", String2Type.TypeToString(typeof(Renamed), true));
            Assert.Equal(Assembly + ":Zenlelio.WELVIREL.PiWeb.Serialization.Xml.Tests.Sample", String2Type.TypeToString(typeof(Renamed)));
        }

        [Fact]
        public void MappingTablesDeletedAndUnknownTypes()
        {
            // The short prefix Elements expands to the assembly Report.Elements. A name without a
            // colon has no assembly part, so the lookup returns false.
            Assert.True(String2Type.TryGetTypeInfo("Elements:Some.Type", out var assemblyName, out var typeName));
            Assert.Equal("Report.Elements", assemblyName);
            Assert.Equal("Some.Type", typeName);
            Assert.False(String2Type.TryGetTypeInfo("Some.Type", out assemblyName, out typeName));

            // A name listed as moved throws TypeLoadException, and its message names the
            // replacement type under a Report.Framework prefix.
            var mapped = Assert.Throws<TypeLoadException>(() => String2Type.StringToType("Framework:Zenlelio.WELVIREL.Globals.Statistics.GageRR.GageRRConfiguration"));
            Assert.Contains("Report.Framework:Zenlelio.WELVIREL.Globals.Statistics.GageRR.GageStudyConfiguration", mapped.Message);

            var formatter = Assert.Throws<TypeLoadException>(() => String2Type.StringToType("Framework:Zenlelio.WELVIREL.NGPS.Element.DateLabelDataFormatter"));
            Assert.Contains("Framework:Zenlelio.WELVIREL.NGPS.Element.Label.Formatting.DateLabelDataFormatter", formatter.Message);

            // Names of removed types return null instead of throwing. An unknown type or an empty
            // string throws instead.
            Assert.Null(String2Type.StringToType("Elements:Zenlelio.WELVIREL.NGPS.Element.RawDataPlotElement"));
            Assert.Null(String2Type.StringToType("Framework:Zenlelio.WELVIREL.NGPS.Element.XmlLabelDataFormatter"));
            Assert.Throws<TypeLoadException>(() => String2Type.StringToType(Assembly + ":No.Such.Type"));
            Assert.Throws<TypeLoadException>(() => String2Type.StringToType(""));
        }
    }
}
