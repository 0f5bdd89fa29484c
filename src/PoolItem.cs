/*
 * Holds a value borrowed from a pool; disposing it returns the value through Recycle, so dispose
 * each one once or the value is queued twice.
 */
using System;


// ReSharper disable once CheckNamespace
namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
  internal class PoolItem<T> : IDisposable
  {
    public PoolItem(T value, IObjectPool<T> pool)
    {
      Value = value;
      _Pool = pool;
    }

    public T Value { get; }

    public void Dispose()
    {
      _Pool.Recycle(Value);
    }


    private readonly IObjectPool<T> _Pool;
  }
}
