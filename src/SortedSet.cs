namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// A sorted set.
  /// </summary>
  public interface ISortedSet<T> : IEnumerable<T>
  {
    /// <summary>
    /// Adds an item to the set.
    /// </summary>
    /// <returns>true if the item was added; false if the set already holds it.</returns>
    bool Add(T item);
  }

  /// <summary>
  /// A sorted set that can be handled as a set of <see cref="IComparable"/> whatever its element type.
  /// </summary>
  public class SortedSet<T> : System.Collections.Generic.SortedSet<T>, ISortedSet<IComparable>
  {
    bool ISortedSet<IComparable>.Add(IComparable item)
    {
      // An item that is not a T throws InvalidCastException. A duplicate under the set's comparer
      // returns false.
      return Add((T)item);
    }

    /// <summary>
    /// Items come out in the set's sort order.
    /// </summary>
    IEnumerator<IComparable> IEnumerable<IComparable>.GetEnumerator()
    {
      // enumerates through the base set's own enumerator: enumerating this as IEnumerable<IComparable> would recurse
      foreach (var item in this)
        yield return (IComparable)item;
    }
  }
}
