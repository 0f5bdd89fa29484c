namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
  using System;
  using System.Windows.Media;

  /// <summary>
  /// Helper functions for serialization.
  /// </summary>
  public static class SerializerExtensions
  {
    /// <summary>
    /// Writes an element and adds a version attribute.
    /// </summary>
    /// <param name="node">A node.</param>
    /// <param name="name">Node name.</param>
    /// <param name="version">Value for the version attribute.</param>
    public static void WriteStartElementWithVersion(this IWritableNode node, string name, Version version)
    {
      node.PushNode(name);
      // The version goes onto the node just pushed, so the caller must pop it later.
      node.WriteStringAttribute("Version", version.ToString());
    }

    public static void WriteColorElement(this IWritableNode node, string name, Color color)
    {
      node.WriteIntegerElement(name, ColorToIntegerValue(color));
    }

    public static void WriteColorAttribute(this IWritableNode node, string name, Color color)
    {
      node.WriteIntegerAttribute(name, ColorToIntegerValue(color));
    }

    /// <summary>
    /// Generates an integer with ARGB values.
    /// </summary>
    private static int ColorToIntegerValue(Color color)
    {
      // Packs ARGB into one int: A in bits 24-31, R 16-23, G 8-15, B 0-7. Opaque red (255,255,0,0)
      // gives 0xFFFF0000, which is -65536 as a signed int.
      return color.R << 16 | color.G << 8 | color.B | color.A << 24;
    }
  }
}
