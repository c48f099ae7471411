/*
 * Wraps one value of parsed data, which is either a dictionary of keyed values or a single string,
 * number or list, and reads typed values out of it by casting. Keyed reads treat the value as a
 * string-keyed dictionary, cast once on first use. Unkeyed reads cast the raw value itself.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Code.Core.RawData
{
    public class Node : INode, IEnumerable<KeyValuePair<string, object>>
    {
        object _rawData;

        private Dictionary<string, object> _dictionary;

        public Node(object rawData)
        {
            _rawData = rawData;
        }

        IEnumerator<KeyValuePair<string, object>> IEnumerable<KeyValuePair<string, object>>.GetEnumerator()
        {
            return Dictionary.GetEnumerator();
        }

        private Dictionary<string, object> Dictionary
        {
            // Cast on the first keyed access; raw data that is not a Dictionary<string, object>
            // throws InvalidCastException there.
            get { return _dictionary ?? (_dictionary = (Dictionary<string, object>)_rawData); }
        }

        public string GetString()
        {
            return (string)_rawData;
        }

        public string GetString(string key)
        {
            // A missing key throws KeyNotFoundException; the overload with a default handles
            // optional keys.
            return (string)Dictionary[key];
        }

        public string GetString(string key, string defaultValue)
        {
            if (Dictionary.ContainsKey(key))
            {
                return GetString(key);
            }
            return defaultValue;
        }

        public int GetInt()
        {
            // Unboxing needs the exact boxed type, so numbers must be stored as long, and a boxed
            // int or double throws InvalidCastException.
            return (int)(long)_rawData;
        }

        public int GetInt(string key, int defaultValue)
        {
            if(Dictionary.ContainsKey(key))
            {
                return GetInt(key);
            }
            return defaultValue;
        }

        public int GetInt(string key)
        {
            return (int)(long)Dictionary[key];
        }

        public INode GetNode(string key)
        {
            if(Dictionary.ContainsKey(key))
            {
                return new Node(Dictionary[key]);
            }
            // A missing key yields an empty node, so callers can chain reads and fall back to
            // their defaults instead of failing.
            return new Node(new Dictionary<string, object>());
        }

        public bool ContainsKey(string key)
        {
            return Dictionary.ContainsKey(key);
        }

        public IEnumerable<T> GetList<T>(string key)
        {
            var iEnumerable = (IEnumerable)Dictionary[key];
            // Copies into a list, so later changes to the raw data are not seen. Each element must
            // already be of type T.
            return iEnumerable.Cast<object>().Select(item => (T)item).ToList();
        }

        public IEnumerable<T> GetList<T>()
        {
            var iEnumerable = (IEnumerable)_rawData;
            return iEnumerable.Cast<object>().Select(item => (T)item).ToList();
        }

        public IEnumerable<float> GetFloatList()
        {
            var iEnumerable = (IEnumerable)_rawData;
            // Convert.ToSingle accepts any boxed numeric type, unlike the casts used for ints.
            return iEnumerable.Cast<object>().Select(item => System.Convert.ToSingle(item)).ToList();
        }

        public bool GetBool(string key)
        {
            // Throws KeyNotFoundException for a missing key and InvalidCastException when the
            // value is not a bool.
            return (bool)Dictionary[key];
        }

        public IEnumerator GetEnumerator()
        {
            return Dictionary.GetEnumerator();
        }
    }
}
