namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml;
using Common.Components;
using System;
using System.Collections.Generic;
using System.Linq;

public class InMemorySnapshot
{
  /// <summary>
  /// Creates an in-memory snapshot of the specified item by serializing it. Deserializing this snapshot can be used
  /// to obtain a copy which is independent of the original object regarding modifications.
  /// </summary>
  /// <typeparam name="T">the item type</typeparam>
  /// <param name="item">The item to create the snapshot from.</param>
  /// <param name="resolver">The resolver to resolve file assembly paths stored inside the item.</param>
  /// <returns>an in memory snapshot</returns>
  public static InMemorySnapshot<T> Create<T>(T item, IInstanceResolver resolver = null) where T : ISerializable
  {
    return InMemorySnapshot<T>.Create(item, resolver);
  }

  public static InMemorySnapshot<T> Create<T>(T item, SerializationContext context) where T : ISerializable
  {
    return InMemorySnapshot<T>.Create(item, context);
  }

  /// <summary>
  /// Clones the specified item. This DOES NOT use the public Clone() method but CreateInMemorySnapshot() and Serialize() to clone the object.
  /// </summary>
  /// <typeparam name="T">the item type</typeparam>
  /// <param name="item">The item.</param>
  /// <param name="resolver">The resolver to resolve file assembly paths stored inside the item.</param>
  /// <returns>a new instance of the item</returns>
  public static T Clone<T>(T item, IInstanceResolver resolver = null) where T : ISerializable
  {
    return InMemorySnapshot<T>.Create(item, resolver).Restore();
  }

  /// <summary>
  /// Clones the specified items. This DOES NOT use the public Clone() method but CreateInMemorySnapshot() and Serialize() to clone the object.
  /// </summary>
  /// <typeparam name="T">the item type</typeparam>
  /// <param name="items">The items.</param>
  /// <param name="resolver">The resolver to resolve file assembly paths stored inside the item.</param>
  /// <returns>a new instance of the item</returns>
  public static IEnumerable<T> Clone<T>(IEnumerable<T> items, IInstanceResolver resolver = null) where T : ISerializable
  {
    // This is lazy: every enumeration serializes and restores each item again.
    return items.Select(item => InMemorySnapshot<T>.Create(item, resolver).Restore());
  }

  /// <summary>
  /// Assigns values from is to to. This method can be used to perform a value copy without losing the object reference.
  /// </summary>
  /// <typeparam name="T">the item type</typeparam>
  /// <param name="from">The item with the new values.</param>
  /// <param name="to">The item which gets the new values.</param>
  /// <param name="resolver">The resolver to resolve file assembly paths stored inside the item.</param>
  public static void AssignValues<T>(T from, T to, IInstanceResolver resolver = null) where T : ISerializable
  {
    InMemorySnapshot<T>.Create(from, resolver).AssignTo(to);
  }
}

/// <summary>
/// Represents a snapshot for an item of the specified type.
/// </summary>
/// <typeparam name="T">The type which can be snapshoted.</typeparam>
public class InMemorySnapshot<T> where T : ISerializable
{
  #region Statics

  /// <summary>
  /// Creates an in memory snapshot from the specified item.
  /// </summary>
  /// <param name="item">The item to create the snapshot from.</param>
  /// <param name="resolver">The resolver to resolve file assembly paths stored inside the item.</param>
  /// <returns>The newly created in memory snapshot.</returns>
  public static InMemorySnapshot<T> Create(T item, IInstanceResolver resolver = null)
  {
    // Each snapshot gets its own context; resolver may be null.
    var snapshot = new InMemorySnapshot<T>(new SerializationContext(resolver));
    var serializer = new Serializer(new InMemoryNodeWriter(snapshot._Context, snapshot._RootNode), snapshot._Context);

    // Type info is written before the payload so Restore can create the runtime type, which may be
    // a subtype of T.
    serializer.WriteTypeInfo(item);
    item.Serialize(serializer);

    return snapshot;
  }

  /// <summary>
  /// The caller's context is kept, so a Version read in AssignTo is set on that shared context.
  /// </summary>
  public static InMemorySnapshot<T> Create(T item, SerializationContext context)
  {
    var snapshot = new InMemorySnapshot<T>(context);
    var serializer = new Serializer(new InMemoryNodeWriter(snapshot._Context, snapshot._RootNode), snapshot._Context);

    serializer.WriteTypeInfo(item);
    item.Serialize(serializer);

    return snapshot;
  }

  /// <summary>
  /// Clones the specified item by means of an in memory snapshot.
  /// </summary>
  /// <param name="item">The item.</param>
  /// <param name="resolver">The resolver to resolve file assembly paths stored inside the item.</param>
  /// <returns>a new instance of the item</returns>
  public static T Clone(T item, IInstanceResolver resolver = null)
  {
    return InMemorySnapshot<T>.Create(item, resolver).Restore();
  }

  /// <summary>
  /// Assigns values from is to to without losing the object reference.
  /// </summary>
  /// <param name="from">The item with the new values.</param>
  /// <param name="to">The item which gets the new values.</param>
  /// <param name="resolver">The resolver to resolve file assembly paths stored inside the item.</param>
  public static void AssignValues(T from, T to, IInstanceResolver resolver = null)
  {
    InMemorySnapshot<T>.Create(from, resolver).AssignTo(to);
  }

  #endregion

  #region Constructors

  /// <summary>
  /// Initializes a new instance of the <see cref="InMemorySnapshot{T}"/> class.
  /// </summary>
  /// <param name="context"></param>
  private InMemorySnapshot(SerializationContext context) : this(context, new InMemoryNode(NodeData.CreateEmptyElement("Snapshot Root"), null, 0, context))
  {
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="InMemorySnapshot{T}"/> class.
  /// </summary>
  /// <param name="context"></param>
  /// <param name="rootNode"></param>
  private InMemorySnapshot(SerializationContext context, InMemoryNode rootNode)
  {
    // The default root has a non-empty name; InMemoryNode.ReadNodes yields nothing for an empty
    // name, which would hide the snapshot's content.
    this._Context = context ?? throw new ArgumentNullException(nameof(context));
    this._RootNode = rootNode ?? throw new ArgumentNullException(nameof(rootNode));
  }
  #endregion

  #region Public

  /// <summary>
  /// Restores this instance.
  /// </summary>
  /// <returns>the restored item</returns>
  public T Restore()
  {
    // The root node is not consumed, so one snapshot can be restored or assigned several times.
    var item = (T) this._RootNode.CreateObjectFromTypeInfo();
    this.AssignTo(item);
    return item;
  }

  /// <summary>
  /// Assigns values from is to to, such that the values from the object that was originally used to create
  /// this snapshot are written to the passed object <paramref name="item" />. This allows for pseudo-cloning where the
  /// result object reference does not change."/>
  /// </summary>
  /// <param name="item">The item to assign the values to.</param>
  public void AssignTo(T item)
  {
    // The context version is set before deserializing, and only when the root carries a Version
    // attribute; otherwise it is left unchanged.
    if (this._RootNode.HasAttribute("Version"))
    {
      // A malformed version string makes the Version constructor throw.
      var readVersion = new Version(this._RootNode.ReadStringAttribute("Version"));
      this._RootNode.Context.SetVersion(readVersion);
    }

    this._RootNode.Deserialize(item);
  }

  /// <summary>
  /// Creates a filtered in memory snapshot containing only a subset of the nodes stored in this snapshot. Multiple
  /// chained snapshots for the same top-level object are not supported.
  /// </summary>
  /// <param name="filter">The filter function used to determine whether to include a specified child node or not.</param>
  /// <returns>The filtered in-memory snapshot.</returns>
  public InMemorySnapshot<T> Filtered(Func<IReadableNode, bool> filter)
  {
    // The copied root keeps content, attributes and depth but no children, and it shares this
    // snapshot's context.
    var snapshot = new InMemorySnapshot<T>(this._Context, new InMemoryNode(this._RootNode));
    CreateFilteredChildren(filter, this._RootNode, snapshot._RootNode);
    return snapshot;
  }

  /// <summary>
  /// Recursively goes through the nodes, adding children that pass the filter.
  /// </summary>
  /// <param name="filter">The filter function used to determine whether to include a specified child node or not.</param>
  /// <param name="sourceNode">The original node from which to collect children.</param>
  /// <param name="targetNode">The filtered node to which to add children.</param>
  private static void CreateFilteredChildren(Func<IReadableNode, bool> filter, IReadableNode sourceNode, InMemoryNode targetNode)
  {
    foreach (IReadableNode node in sourceNode.ReadNodes())
    {
      // A rejected node drops its whole subtree, since recursion happens only for accepted nodes.
      if (!filter(node))
        continue;

      var newNode = new InMemoryNode(node);
      CreateFilteredChildren(filter, node, newNode);
      targetNode.AddChildNode(newNode);
    }
  }
  #region Fields

  private readonly SerializationContext _Context;
  private readonly InMemoryNode _RootNode;

  #endregion

  #endregion
}
