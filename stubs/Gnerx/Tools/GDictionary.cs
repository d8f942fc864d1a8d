// Stand-in for the maker's Gnerx dictionary, written from how the two programs call it.
using System.Collections;
using System.Collections.Generic;

namespace Gnerx.Tools.Collection
{
    /// <summary>A dictionary whose reads give a default value for a missing or null key instead of throwing.</summary>
    public class GDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
    {
        private readonly Dictionary<TKey, TValue> m_items = new Dictionary<TKey, TValue>();

        public int Count => m_items.Count;

        /// <summary>default(TValue) when the key is null or missing.</summary>
        public TValue this[TKey key]
        {
            get { return Get(key, default(TValue)); }
            set { m_items[key] = value; }
        }

        public void Add(TKey key, TValue value)
        {
            m_items.Add(key, value);
        }

        public void Clear()
        {
            m_items.Clear();
        }

        public bool ContainsKey(TKey key)
        {
            return key != null && m_items.ContainsKey(key);
        }

        public TValue Get(TKey key, TValue defaultValue)
        {
            return key != null && m_items.TryGetValue(key, out TValue value) ? value : defaultValue;
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
