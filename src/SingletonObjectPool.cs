namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
  using System.Threading;

  /// <summary>
  /// An object pool which only supports one item.
  /// </summary>
  internal class SingletonObjectPool<T> : IObjectPool<T>
  {
    private readonly T _Entry = default(T);

    /// <summary>
    /// Ctor which initializes the pool with an object.
    /// </summary>
    /// <param name="entry">An entry.</param>
    public SingletonObjectPool(T entry)
    {
      _Entry = entry;
    }

    /// <summary>
    /// Gets an item in the pool.
    /// </summary>
    /// <returns>A pool item.</returns>
    public PoolItem<T> Get()
    {
      // The entry itself is the lock. Get blocks until the previous holder recycles, but the same
      // thread may Get again because monitors are reentrant.
      Monitor.Enter(_Entry); // enter monitor to provide exclusive access to the xml stream
      return new PoolItem<T>(_Entry, pool: this);
    }

    /// <summary>
    /// Returns an item back to this pool.
    /// </summary>
    /// <param name="item">An item to recycle.</param>
    public void Recycle(T item)
    {
      // The item argument is ignored. Recycle must run on the thread that called Get, or
      // Monitor.Exit throws SynchronizationLockException.
      Monitor.Exit(_Entry);
    }
  }
}
