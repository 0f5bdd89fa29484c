/*
 * Lends out at most maxPoolObjects instances, creating them with the factory only when none is
 * free, and blocks callers in Get while all of them are lent. Each item comes wrapped in a
 * PoolItem whose disposal calls Recycle, which queues the item again and signals waiting callers
 * to retry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

// ReSharper disable once CheckNamespace
namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
  internal class ObjectPool<T> : IDisposable, IObjectPool<T>
  {
    public ObjectPool(Func<T> factory, int maxPoolObjects = 8)
    {
      _Factory = factory ?? throw new ArgumentNullException(nameof(factory));
      _MaxPoolObjects = maxPoolObjects;
    }

    public void Dispose()
    {
      lock (_Lock)
      {
        foreach (var disposable in _AllItems.OfType<IDisposable>())
          disposable.Dispose();
      }
    }

    public PoolItem<T> Get()
    {
      while (true)
      {
        lock (_Lock)
        {
          if (_AvailableItems.Count > 0)
            return new PoolItem<T>(_AvailableItems.Dequeue(), this);

          if (_AllItems.Count < _MaxPoolObjects)
          {
            var item = _Factory();
            _AllItems.Add(item);

            return new PoolItem<T>(item, this);
          }

          // The reset happens under the lock, so a Recycle that runs after the lock is released
          // still sets the event; a woken caller only retries, because another caller may take the
          // freed item first.
          _Event.Reset();
        }

        _Event.Wait();
      }
    }

    public void Recycle(T item)
    {
      lock (_Lock)
      {
        _AvailableItems.Enqueue(item);
        _Event.Set();
      }
    }


    private readonly Func<T> _Factory;
    private readonly int _MaxPoolObjects;

    private readonly List<T> _AllItems = new List<T>();
    private readonly Queue<T> _AvailableItems = new Queue<T>();

    private readonly object _Lock = new object();
    private readonly ManualResetEventSlim _Event = new ManualResetEventSlim(false);
  }
}
