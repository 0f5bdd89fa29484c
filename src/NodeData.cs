namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml;

using Common.Enum;
using System;
using System.Globalization;
using System.Xml;

/// <summary>
/// a node data contains the informations about an element
/// </summary>
public struct NodeData
{
  /// <summary>
  /// Initializes a new instance of the <see cref="NodeData" /> struct.
  /// </summary>
  /// <param name="name">The name.</param>
  /// <param name="value">The value.</param>
  /// <param name="dataType">Type of the data.</param>
  internal NodeData(string name, object value, NodeDataType dataType)
  {
    this.Name = name;
    this.Value = value;
    this.DataType = dataType;
  }

  /// <summary>
  /// Gets the name.
  /// </summary>
  public string Name { get; }

  /// <summary>
  /// Gets the data type.
  /// </summary>
  internal NodeDataType DataType { get; }

  /// <summary>
  /// Gets the value.
  /// </summary>
  internal object Value { get; }

  /// <summary>
  /// Reads the value as a boolean.
  /// </summary>
  /// <returns>a boolean value
  /// </returns>
  public bool ReadBoolean()
  {
    // Typed values are only unboxed as their own kind; there is no conversion between typed kinds,
    // e.g. Integer read as Double throws the mismatch exception.
    if ( this.DataType == NodeDataType.Boolean ) return (bool) this.Value;

    if ( this.DataType == NodeDataType.InvariantAttribute || this.DataType == NodeDataType.InvariantElement )
      return bool.Parse((string) this.Value);

    throw new NodeDataTypeMismatchException(NodeDataType.Boolean, this.DataType, this.Value);
  }

  /// <summary>
  /// Reads the value as a double.
  /// </summary>
  /// <returns>a double value
  /// </returns>
  /// <exception cref="NodeDataTypeMismatchException"></exception>
  public double ReadDouble()
  {
    if ( this.DataType == NodeDataType.Double ) return (double) this.Value;

    if ( this.DataType == NodeDataType.InvariantAttribute || this.DataType == NodeDataType.InvariantElement )
      return double.Parse((string) this.Value, CultureInfo.InvariantCulture);

    throw new NodeDataTypeMismatchException(NodeDataType.Double, this.DataType, this.Value);
  }

  /// <summary>
  /// Reads the specified node as a integer.
  /// </summary>
  /// <returns>an integer value
  /// </returns>
  /// <exception cref="NodeDataTypeMismatchException"></exception>
  public int ReadInteger()
  {
    // The unbox requires exactly a boxed int.
    if ( this.DataType == NodeDataType.Integer ) return (int) this.Value;

    if ( this.DataType == NodeDataType.InvariantAttribute || this.DataType == NodeDataType.InvariantElement )
      return int.Parse((string) this.Value, CultureInfo.InvariantCulture);

    throw new NodeDataTypeMismatchException(NodeDataType.Integer, this.DataType, this.Value);
  }

  /// <summary>
  /// Reads the value as a string.
  /// </summary>
  /// <returns>a string value
  /// </returns>
  /// <exception cref="NodeDataTypeMismatchException"></exception>
  public string ReadString()
  {
    // String and InvariantAttribute values come back unchanged. InvariantElement turns "\n" into
    // "\r\n", e.g. "a\nb" becomes "a\r\nb", and an existing "\r\n" becomes "\r\r\n".
    if ( this.DataType == NodeDataType.String || this.DataType == NodeDataType.InvariantAttribute ) return (string) this.Value;

    // An empty element has a null value and yields null here.
    if ( this.DataType == NodeDataType.InvariantElement ) return ((string) this.Value)?.Replace("\n", "\r\n");

    throw new NodeDataTypeMismatchException(NodeDataType.String, this.DataType, this.Value);
  }

  /// <summary>
  /// Reads the node type as a type
  /// </summary>
  /// <returns>a type value
  /// </returns>
  /// <exception cref="NodeDataTypeMismatchException"></exception>
  public Type ReadType(SerializationContext context)
  {
    if ( this.DataType == NodeDataType.Type ) return (Type) this.Value;

    if ( this.DataType == NodeDataType.InvariantAttribute || this.DataType == NodeDataType.InvariantElement )
      return context.GetCachedType((string) this.Value);

    throw new NodeDataTypeMismatchException(NodeDataType.Type, this.DataType, this.Value);
  }

  /// <summary>
  /// Reads the value as a guid.
  /// </summary>
  /// <returns>a guid value
  /// </returns>
  /// <exception cref="NodeDataTypeMismatchException"></exception>
  public Guid ReadGuid()
  {
    if ( this.DataType == NodeDataType.Guid ) return (Guid) this.Value;

    if ( this.DataType == NodeDataType.InvariantAttribute || this.DataType == NodeDataType.InvariantElement )
      return new Guid((string) this.Value);

    throw new NodeDataTypeMismatchException(NodeDataType.Guid, this.DataType, this.Value);
  }

  #region Enums

  /// <summary>
  /// Reads the value as a enum.
  /// </summary>
  /// <typeparam name="T">the enum type</typeparam>
  /// <returns>a enum value
  /// </returns>
  /// <exception cref="NodeDataTypeMismatchException"></exception>
  public T ReadEnum<T>() where T : struct
  {
    if ( this.DataType == NodeDataType.Enum ) return (T) this.Value;

    if ( this.DataType == NodeDataType.InvariantAttribute || this.DataType == NodeDataType.InvariantElement )
      return EnumParser<T>.Parse((string) this.Value);

    throw new NodeDataTypeMismatchException(NodeDataType.Enum, this.DataType, this.Value);
  }

  #endregion

  /// <summary>
  /// Reads the value as a timestamp.
  /// </summary>
  /// <returns>a timestamp value
  /// </returns>
  /// <exception cref="NodeDataTypeMismatchException"></exception>
  public DateTime ReadDateTime()
  {
    if ( this.DataType == NodeDataType.DateTime ) return (DateTime) this.Value;

    if ( this.DataType == NodeDataType.InvariantAttribute || this.DataType == NodeDataType.InvariantElement )
      return XmlConvert.ToDateTime((string) this.Value, XmlDateTimeSerializationMode.RoundtripKind);

    throw new NodeDataTypeMismatchException(NodeDataType.DateTime, this.DataType, this.Value);
  }

  /// <summary>
  /// Reads the value as a serializable value.
  /// </summary>
  /// <typeparam name="T">the serializable type</typeparam>
  /// <returns>a serializable value
  /// </returns>
  /// <exception cref="NodeDataTypeMismatchException"></exception>
  public T ReadSerializable<T>(SerializationContext context) where T : ISerializableValue, new()
  {
    if ( this.DataType == NodeDataType.Serializable ) return (T) this.Value;

    if ( this.DataType == NodeDataType.InvariantAttribute || this.DataType == NodeDataType.InvariantElement )
      return context.GetCachedSerializable<T>((string) this.Value);

    throw new NodeDataTypeMismatchException(NodeDataType.Serializable, this.DataType, this.Value);
  }

  #region Create Node

  /// <summary>
  /// Creates an invariant attribute.
  /// </summary>
  /// <param name="name">The attribute name.</param>
  /// <param name="value">The value.</param>
  /// <returns>a node data item</returns>
  public static NodeData CreateInvariantAttribute(string name, string value)
  {
    return new NodeData(name, value, NodeDataType.InvariantAttribute);
  }

  /// <summary>
  /// Creates an invariant element.
  /// </summary>
  /// <param name="name">The element name.</param>
  /// <param name="value">The value.</param>
  /// <returns>a node data item</returns>
  public static NodeData CreateInvariantElement(string name, string value)
  {
    return new NodeData(name, value, NodeDataType.InvariantElement);
  }

  /// <summary>
  /// Creates an empty element.
  /// </summary>
  /// <param name="name">The name.</param>
  /// <returns>a node data item</returns>
  public static NodeData CreateEmptyElement(string name)
  {
    // The value is null, so ReadString returns null, while int, double and bool parsing throw
    // ArgumentNullException.
    return new NodeData(name, null, NodeDataType.InvariantElement);
  }

  /// <summary>
  /// Creates the specified name.
  /// </summary>
  /// <param name="name">The name.</param>
  /// <param name="value">The value.</param>
  /// <returns>a node data item</returns>
  public static NodeData Create(string name, string value)
  {
    // A String value is returned as is by ReadString, with no line-break conversion.
    return new NodeData(name, value, NodeDataType.String);
  }

  /// <summary>
  /// Creates the specified name.
  /// </summary>
  /// <param name="name">The name.</param>
  /// <param name="value">The value.</param>
  /// <returns>a node data item</returns>
  public static NodeData Create(string name, bool value)
  {
    return new NodeData(name, value, NodeDataType.Boolean);
  }

  /// <summary>
  /// Creates the specified name.
  /// </summary>
  /// <param name="name">The name.</param>
  /// <param name="value">The value.</param>
  /// <returns>a node data item</returns>
  public static NodeData Create(string name, int value)
  {
    return new NodeData(name, value, NodeDataType.Integer);
  }

  /// <summary>
  /// Creates the specified name.
  /// </summary>
  /// <param name="name">The name.</param>
  /// <param name="value">The value.</param>
  /// <returns>a node data item</returns>
  public static NodeData Create(string name, double value)
  {
    return new NodeData(name, value, NodeDataType.Double);
  }

  /// <summary>
  /// Creates the specified name.
  /// </summary>
  /// <param name="name">The name.</param>
  /// <param name="value">The value.</param>
  /// <returns>a node data item</returns>
  public static NodeData Create(string name, DateTime value)
  {
    return new NodeData(name, value, NodeDataType.DateTime);
  }

  /// <summary>
  /// Creates the specified name.
  /// </summary>
  /// <param name="name">The name.</param>
  /// <param name="value">The value.</param>
  /// <returns>a node data item</returns>
  public static NodeData Create(string name, Guid value)
  {
    return new NodeData(name, value, NodeDataType.Guid);
  }


  /// <summary>
  /// Creates the specified name.
  /// </summary>
  /// <param name="name">The name.</param>
  /// <param name="value">The value.</param>
  /// <returns>a node data item</returns>
  public static NodeData Create(string name, ISerializableValue value)
  {
    return new NodeData(name, value, NodeDataType.Serializable);
  }

  public static NodeData Create(string name, Type value)
  {
    return new NodeData(name, value, NodeDataType.Type);
  }

  #region Enums

  /// <summary>
  /// Creates the specified name.
  /// </summary>
  /// <typeparam name="T">the enumeration</typeparam>
  /// <param name="name">The name.</param>
  /// <param name="value">The value.</param>
  /// <returns>a node data item</returns>
  public static NodeData Create<T>(string name, T value) where T: Enum
  {
    // The enum is boxed, and ReadEnum must use the same T to unbox it.
    return new NodeData(name, value, NodeDataType.Enum);
  }

  #endregion
  #endregion

  /// <summary>
  /// Gets the string value.
  /// </summary>
  /// <returns>the string value</returns>
  /// <exception cref="NodeDataTypeMismatchException"></exception>
  public string GetStringValue()
  {
    // Every typed value is formatted with the invariant culture or an XML format, so the matching
    // Read method parses the text back.
    switch ( this.DataType )
    {
      case NodeDataType.InvariantElement:
      case NodeDataType.InvariantAttribute:
      case NodeDataType.String:
        return (string) this.Value;
      case NodeDataType.Integer:
        return ((int) this.Value).ToString(CultureInfo.InvariantCulture);
      case NodeDataType.Double:
        return ((double) this.Value).ToString(CultureInfo.InvariantCulture);
      case NodeDataType.DateTime:
        return XmlConvert.ToString((DateTime) this.Value, XmlDateTimeSerializationMode.RoundtripKind);
      case NodeDataType.Guid:
        // "N" gives 32 hex digits without hyphens or braces.
        return ((Guid) this.Value).ToString("N");
      case NodeDataType.Enum:
        // This yields the member name; a combination of flags gives "A, B", and a value with no
        // name gives its number.
        return this.Value?.ToString();
      case NodeDataType.Boolean:
        return ((bool) this.Value).ToString(CultureInfo.InvariantCulture);
      case NodeDataType.Serializable:
        return ((ISerializableValue) this.Value).ToInvariantString();
      case NodeDataType.Type:
        return String2Type.TypeToString((Type) this.Value, false);
      default:
        throw new NodeDataTypeMismatchException(NodeDataType.String, this.DataType, this.Value);
    }
  }

  /// <summary>
  /// Returns a string that represents the current object.
  /// </summary>
  /// <returns>A string that represents the current object.</returns>
  public override string ToString()
  {
    // A null value prints only the name and skips GetStringValue, which would throw on a null int,
    // double or bool.
    if ( this.Value != null )
      return "'" + this.Name + "' = '" + this.GetStringValue() + "'[" + this.DataType.ToString() + "]";

    return "'" + this.Name + "'";
  }
}
