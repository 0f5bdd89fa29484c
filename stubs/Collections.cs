// Stand-in for the maker's Zenlelio.WELVIREL.PiWeb.Common.Collections library, which can't be had here.
// Holds only the members that the serialization library calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Zenlelio.WELVIREL.PiWeb.Common.Collections
{
    /// <summary>
    /// Compares objects by reference.
    /// </summary>
    public class ReferenceEqualityComparer<T> : IEqualityComparer<T>
    {
        public bool Equals(T x, T y)
        {
            return ReferenceEquals(x, y);
        }

        public int GetHashCode(T obj)
        {
            return RuntimeHelpers.GetHashCode(obj);
        }
    }

    /// <summary>
    /// Helper methods for enumerables.
    /// </summary>
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }
    }

    /// <summary>
    /// A dictionary that maps each key to one value and each value back to the key it was first added under.
    /// Enumerates its pairs in the order they were added.
    /// </summary>
    public class BidiDictionary1ToN<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
    {
        private readonly Dictionary<TKey, TValue> _Values;
        private readonly Dictionary<TValue, TKey> _Keys;
        private readonly List<KeyValuePair<TKey, TValue>> _Pairs = new List<KeyValuePair<TKey, TValue>>();

        public BidiDictionary1ToN(IEqualityComparer<TKey> keyComparer, IEqualityComparer<TValue> valueComparer)
        {
            _Values = new Dictionary<TKey, TValue>(keyComparer);
            _Keys = new Dictionary<TValue, TKey>(valueComparer);
        }

        public int Count => _Pairs.Count;

        public void Add(TKey key, TValue value)
        {
            _Values.Add(key, value);
            if (!_Keys.ContainsKey(value))
            {
                _Keys.Add(value, key);
            }

            _Pairs.Add(new KeyValuePair<TKey, TValue>(key, value));
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return _Values.TryGetValue(key, out value);
        }

        public bool TryGetValue(TValue value, out TKey key)
        {
            return _Keys.TryGetValue(value, out key);
        }

        public void Clear()
        {
            _Values.Clear();
            _Keys.Clear();
            _Pairs.Clear();
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return _Pairs.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
