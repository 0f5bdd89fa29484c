namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml;

using System.Collections.Generic;
using System.Linq;

/// <summary>
/// an in memory readable node
/// </summary>
/// <seealso cref="ReadableNode" />
internal class InMemoryNode : ReadableNode
{
  #region Lifecycle

  /// <summary>
  /// Initializes a new instance of the <see cref="InMemoryNode"/> class.
  /// </summary>
  /// <param name="data">The node data.</param>
  /// <param name="attributes">The attributes.</param>
  /// <param name="depth">The depth.</param>
  /// <param name="context">The context.</param>
  public InMemoryNode(NodeData data, NodeData[] attributes, int depth, SerializationContext context) : base(data, attributes, depth, false, context)
  {
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="InMemoryNode"/> class.
  /// </summary>
  /// <param name="data">The node data.</param>
  /// <param name="attributes">The attributes.</param>
  /// <param name="depth">The depth.</param>
  /// <param name="isEmpty">if set to <c>true</c> the node is empty.</param>
  /// <param name="context">The context.</param>
  public InMemoryNode(NodeData data, NodeData[] attributes, int depth, bool isEmpty, SerializationContext context) : base(data, attributes, depth, isEmpty, context)
  {
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="InMemoryNode"/> class.
  /// </summary>
  /// <param name="other">The other readable node.</param>
  public InMemoryNode(IReadableNode other) : base(other.Content, other.Attributes, other.Depth, false, other.Context)
  {
  }

  #endregion

  #region Current

  /// <summary>
  /// Gets the children nodes.
  /// </summary>
  /// <value>The children.</value>
  public IEnumerable<IReadableNode> Children => this._Children ?? Enumerable.Empty<IReadableNode>();

  #endregion

  #region Public

  /// <summary>
  /// Sets the data.
  /// </summary>
  /// <param name="data">The data.</param>
  public void SetData(NodeData data)
  {
    // This replaces the whole data, including the name.
    this.Data = data;
  }

  /// <summary>
  /// Adds a child node.
  /// </summary>
  /// <param name="node">The node.</param>
  public void AddChildNode(IReadableNode node)
  {
    // The list is allocated on the first child, so leaf nodes carry none and Children falls back
    // to an empty sequence.
    this._Children = this._Children ?? new List<IReadableNode>();
    this._Children.Add(node);
  }

  /// <summary>
  /// Adds an attribute.
  /// </summary>
  /// <param name="data">The data.</param>
  public void AddAttribute(NodeData data)
  {
    // Each call copies the whole array, so adding n attributes costs O(n²) copies.
    var attributes = new NodeData[this.Attributes.Length + 1];
    this.Attributes.CopyTo(attributes, 0);
    attributes[attributes.Length - 1] = data;
    this.Attributes = attributes;
  }

  #endregion

  #region IReadableNode

  /// <inheritdoc />
  public override IEnumerable<IReadableNode> ReadNodes()
  {
    // A node with a null or empty name reports no children here even after AddChildNode; Children
    // still lists them.
    if ( string.IsNullOrEmpty(this.Name) ) yield break;
    if ( (this._Children?.Count ?? 0) == 0 ) yield break;

    foreach ( IReadableNode child in this._Children )
      yield return child;
  }
  #endregion

  #region Fields

  private List<IReadableNode> _Children;

  #endregion
}
