/*
 * Dictionary wrapper that serializes every read and write on one private lock object, so callers
 * on different threads never touch the inner Dictionary at the same time.
 */
using System.Collections.Generic;

namespace fastJSON
{
    public sealed class SafeDictionary<TKey, TValue>
    {
        private readonly object _Padlock = new object();
        private readonly Dictionary<TKey, TValue> _Dictionary;

        public SafeDictionary(int capacity)
        {
            _Dictionary = new Dictionary<TKey, TValue>(capacity);
        }

        public SafeDictionary()
        {
            _Dictionary = new Dictionary<TKey, TValue>();
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            lock (_Padlock)
            {
                return _Dictionary.TryGetValue(key, out value);
            }
        }

        public int Count
        {
            get
            {
                lock (_Padlock)
                {
                    return _Dictionary.Count;
                }
            }
        }

        public TValue this[TKey key]
        {
            get
            {
                lock (_Padlock)
                {
                    // A missing key still throws KeyNotFoundException from the inner Dictionary;
                    // use TryGetValue to probe.
                    return (_Dictionary[key]);
                }
            }
            set
            {
                lock (_Padlock)
                {
                    _Dictionary[key] = value;
                }
            }
        }

        public void Add(TKey key, TValue value)
        {
            lock (_Padlock)
            {
                // Unlike the indexer setter, Add keeps the first value for a duplicate key and
                // silently ignores the new one.
                if (_Dictionary.ContainsKey(key) == false)
                {
                    _Dictionary.Add(key, value);
                }
            }
        }
    }
}
