/*
 * Lazily built set of references of one type, read from a node whose keys are reference ids. The
 * indexer creates each reference the first time its id is requested and then caches it.
 * Enumeration first touches every id so that all of them are created. The non-generic base lets
 * ReferencesStorage keep sets of different types in one dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Code.Core.RawData;

namespace Assets.Code.Core.References
{
    public class References
    {
    }

    public class References<T> : References, IEnumerable<T> where T : IReference
    {
        private INode _rawData;

        private Dictionary<string, T> _items = new Dictionary<string, T>();

        public References(INode rawData)
        {
            _rawData = rawData;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return InnerGetEnumerator();
        }

        public T this[string key]
        {
            get
            {
                if(_rawData.ContainsKey(key))
                {
                    if(!_items.ContainsKey(key))
                    {
                        // T needs a public constructor taking the id and its node, or Activator
                        // throws.
                        _items[key] = (T)Activator.CreateInstance(typeof(T), key, _rawData.GetNode(key));
                    }
                    return _items[key];
                }
                // An unknown id returns default(T), which is null for class references, instead of
                // throwing.
                return default(T);
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return InnerGetEnumerator();
        }

        private IEnumerator<T> InnerGetEnumerator()
        {
            Initialize();
            return _items.Select(i => i.Value).GetEnumerator();
        }

        private void Initialize()
        {
            // The raw node must be enumerable as key-value pairs, as Node is. Only the caching
            // side effect of the lookup matters, and its result is discarded.
            foreach (KeyValuePair<string, object> refItem in (IEnumerable<KeyValuePair<string, object>>)_rawData)
            {
                var item = this[refItem.Key];
            }
        }
    }
}
