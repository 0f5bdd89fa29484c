namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml;


/// <summary>
/// an in memory state for an in memory stream
/// </summary>
public class InMemoryState
{
  /// <summary>
  /// Initializes a new instance of the <see cref="InMemoryState"/> class.
  /// </summary>
  /// <param name="context">The context.</param>
  public InMemoryState(SerializationContext context = null)
  {
    // Must run before the root is built, which takes this context; a null argument gets a fresh
    // default.
    this.Context = context ?? new SerializationContext();
    // The root starts as an empty element with no parent.
    this.InMemoryNode = new InMemoryNode(NodeData.CreateEmptyElement("Snapshot Root"), null, 0, this.Context);
  }

  /// <summary>
  /// Gets the serialization context.
  /// </summary>
  public SerializationContext Context { get; }

  /// <summary>
  /// Gets the root node.
  /// </summary>
  public IReadableNode RootNode => this.InMemoryNode;

  /// <summary>
  /// Gets the in memory node.
  /// </summary>
  internal InMemoryNode InMemoryNode { get; }

}
