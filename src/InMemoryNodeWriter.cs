namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml;

using System;
using System.Collections.Generic;

/// <summary>
/// An in memory node writer
/// </summary>
/// <seealso cref="INodeWriter" />
/// <seealso cref="System.IDisposable" />
internal class InMemoryNodeWriter :  INodeWriter, IDisposable
{
  #region Lifecycle

  /// <summary>
  /// Initializes a new instance of the <see cref="InMemoryNodeWriter"/> class.
  /// </summary>
  /// <param name="context">The context.</param>
  /// <param name="rootNode">The root node.</param>
  /// <exception cref="System.ArgumentNullException">
  /// context
  /// or
  /// rootNode
  /// </exception>
  public InMemoryNodeWriter(SerializationContext context, InMemoryNode rootNode)
  {
    this._Context = context ?? throw new ArgumentNullException(nameof(context));
    this._CurrentNode = rootNode ?? throw new ArgumentNullException(nameof(rootNode));

    // The stack holds the parent of each open node. This initial root entry lets one surplus
    // PopNode fall back to the root; a further PopNode throws once the stack is empty.
    this._NodeStack.Push(rootNode);
  }

  #endregion

  #region INodeWriter

  /// <inheritdoc />
  public void PushNode(string name)
  {
    var node = new InMemoryNode(NodeData.CreateEmptyElement(name), null, this._CurrentNode.Depth + 1, this._Context);
    this._CurrentNode.AddChildNode(node);
    // The parent is pushed, not the new node, so PopNode returns to the parent.
    this._NodeStack.Push(this._CurrentNode);
    this._CurrentNode = node;
  }

  /// <inheritdoc />
  public void PopNode()
  {
    this._CurrentNode = this._NodeStack.Pop();
  }

  /// <inheritdoc />
  public void WriteElement(NodeData data)
  {
    // Adds a leaf child without making it current.
    var node = new InMemoryNode(data, null, this._CurrentNode.Depth + 1, this._Context);
    this._CurrentNode.AddChildNode(node);
  }

  /// <inheritdoc />
  public void WriteAttribute(NodeData data)
  {
    this._CurrentNode.AddAttribute(data);
  }

  /// <inheritdoc />
  public void WriteContent(NodeData data)
  {
    // Only the value and data type are taken from data; the current node keeps its name.
    this._CurrentNode.SetData(new NodeData(this._CurrentNode.Name, data.Value, data.DataType));
  }
  #endregion

  #region IDisposable

  /// <inheritdoc />
  public void Dispose()
  {
  }

  #endregion

  #region Fields

  private readonly SerializationContext _Context;
  private InMemoryNode _CurrentNode;

  private readonly Stack<InMemoryNode> _NodeStack = new Stack<InMemoryNode>();
  #endregion
}
