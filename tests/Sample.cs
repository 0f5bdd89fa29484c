/*
 * A test document that writes each value once with the typed element writers and again as
 * attributes of a node Attributes, whose text is Content. Deserialize receives the child nodes one
 * at a time, records each name in Calls and fills the field of that name. The Attributes node
 * becomes a second Sample in AsAttributes, so both forms can be compared. BeginDeserialization and
 * EndDeserialization add entries with the version to Calls, which lets tests check the order of
 * calls.
 */
using System;
using System.Collections.Generic;
using Zenlelio.WELVIREL.PiWeb.Serialization.Xml;

namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml.Tests
{
    public enum Shape
    {
        Round,
        Square
    }

    /// <summary>
    /// A document as a caller writes it: every value as an element and again as an attribute of the node "Attributes",
    /// and a text as node content.
    /// </summary>
    public class Sample : IExtendedSerializable
    {
        public string Text;
        public bool Flag;
        public int Number;
        public double Real;
        public Guid Id;
        public Shape Shape;
        public DateTime Time;
        public string Content;

        public Sample AsAttributes;
        public readonly List<string> Calls = new List<string>();

        public static Sample Filled()
        {
            // Text and Content have leading and trailing spaces and Number is negative, so a round
            // trip that trimmed text or lost a sign would not compare equal; 2.5 is exact in
            // binary, so Real can be compared with Equal.
            return new Sample
                   {
                       Text = "  padded text  ",
                       Flag = true,
                       Number = -42,
                       Real = 2.5,
                       Id = new Guid("0f8fad5b-d9cb-469f-a165-70867728950e"),
                       Shape = Shape.Square,
                       Time = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc),
                       Content = " content "
                   };
        }

        /// <summary>
        /// Lists the fields in a fixed order for Assert.Equal; AsAttributes and Calls are left out.
        /// </summary>
        public object[] Values => new object[] { Text, Flag, Number, Real, Id, Shape, Time, Content };

        public void BeginDeserialization(Version version)
        {
            Calls.Add("Begin " + version);
        }

        public void EndDeserialization(Version version)
        {
            Calls.Add("End " + version);
        }

        public void Serialize(IWritableNode node)
        {
            node.WriteStringElement("Text", Text);
            node.WriteBooleanElement("Flag", Flag);
            node.WriteIntegerElement("Number", Number);
            node.WriteDoubleElement("Real", Real);
            node.WriteGuidElement("Id", Id);
            node.WriteEnumElement("Shape", Shape);
            node.WriteDateTimeElement("Time", Time);

            node.PushNode("Attributes");
            node.WriteStringAttribute("Text", Text);
            node.WriteBooleanAttribute("Flag", Flag);
            node.WriteIntegerAttribute("Number", Number);
            node.WriteDoubleAttribute("Real", Real);
            node.WriteGuidAttribute("Id", Id);
            node.WriteEnumAttribute("Shape", Shape);
            node.WriteDateTimeAttribute("Time", Time);
            // Content is written as the text of Attributes, after its attributes, and read back
            // with ReadStringElement in the Attributes case.
            node.WriteString(Content);
            node.PopNode();
        }

        public bool Deserialize(IReadableNode node)
        {
            // Every name is recorded before the switch, including names that then return false.
            Calls.Add(node.Name);
            switch (node.Name)
            {
                case "Text": Text = node.ReadStringElement(); break;
                case "Flag": Flag = node.ReadBooleanElement(); break;
                case "Number": Number = node.ReadIntegerElement(); break;
                case "Real": Real = node.ReadDoubleElement(); break;
                case "Id": Id = node.ReadGuidElement(); break;
                case "Shape": Shape = node.ReadEnumElement<Shape>(); break;
                case "Time": Time = node.ReadDateTimeElement(); break;
                case "Attributes":
                    // The attribute values go into a separate Sample, so the element-read fields
                    // of this one stay as read.
                    AsAttributes = new Sample
                                   {
                                       Text = node.ReadStringAttribute("Text"),
                                       Flag = node.ReadBooleanAttribute("Flag"),
                                       Number = node.ReadIntegerAttribute("Number"),
                                       Real = node.ReadDoubleAttribute("Real"),
                                       Id = node.ReadGuidAttribute("Id"),
                                       Shape = node.ReadEnumAttribute<Shape>("Shape"),
                                       Time = node.ReadDateTimeAttribute("Time")
                                   };
                    // The content is assigned to both objects, so AsAttributes.Values can be
                    // compared as a whole.
                    Content = AsAttributes.Content = node.ReadStringElement();
                    break;
                // Any other name returns false after it has been added to Calls.
                default: return false;
            }

            return true;
        }
    }
}
