/*
 * Stores values in a Dictionary for lookups and keeps the keys in a parallel List for ordering.
 * Every insert, removal and clear updates both, so the two always hold the same keys.
 */
using System.Collections;
using System.Collections.Generic;

namespace WelveDex.CustomProperties
{
    /// <summary>
    /// A dictionary that keeps its keys in the order they were first added: enumeration and
    /// OrderedKeys give that order (PropertiesCollector shows its properties in it).
    /// </summary>
    public class IndexedDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
    {
        private readonly Dictionary<TKey, TValue> _values = new Dictionary<TKey, TValue>();
        private readonly List<TKey> _keys = new List<TKey>();

        public TValue this[TKey key]
        {
            // Reading a key that is absent throws KeyNotFoundException, the same as the underlying
            // Dictionary.
            get { return _values[key]; }
            set
            {
                // Only a new key is appended to the order. Overwriting keeps the key's first
                // position: setting a, then b, then a again leaves the order a, b.
                if (!_values.ContainsKey(key)) _keys.Add(key);
                _values[key] = value;
            }
        }

        public IEnumerable<TKey> OrderedKeys => _keys;

        public bool TryGetValue(TKey key, out TValue value) => _values.TryGetValue(key, out value);

        public bool ContainsKey(TKey key) => _values.ContainsKey(key);

        public bool Remove(TKey key)
        {
            if (!_values.Remove(key)) return false;
            // Removing from the list takes time proportional to the key count. A key that is
            // removed and then added again goes to the end.
            _keys.Remove(key);
            return true;
        }

        public void Clear()
        {
            _values.Clear();
            _keys.Clear();
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            // Adding or removing a key while enumerating changes the key list, and the next step
            // of the loop throws InvalidOperationException.
            foreach (var key in _keys) yield return new KeyValuePair<TKey, TValue>(key, _values[key]);
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
