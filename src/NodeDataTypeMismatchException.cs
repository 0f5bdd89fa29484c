using System;


namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
  /// <summary>
  /// Exception is thrown when the <see cref="NodeData.Value"/> is assigned to a value which does not fit to the <see cref="NodeData.DataType"/>
  /// </summary>
  public class NodeDataTypeMismatchException : Exception
  {
    /// <summary>
    /// string.Format prints a null value as empty text. Both types appear only in the message.
    /// </summary>
    internal NodeDataTypeMismatchException(NodeDataType expectedType, NodeDataType actualType, object value)
       : base(string.Format("Data type mismatch: Value '{0}' is of type '{1}' (expected type: '{2}')", value, actualType, expectedType))
    {
      // Only the value is kept as a property, so callers can inspect what was assigned.
      Value = value;
    }


    /// <summary>
    /// Gets the assigned value.
    /// </summary>
    /// <value>The value.</value>
    public object Value { get; }
  }
}
