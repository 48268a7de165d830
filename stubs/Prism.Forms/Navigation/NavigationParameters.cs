// Stand-in for Prism's NavigationParameters (Prism.Forms): only the members PelmeRex calls.
using System.Collections;
using System.Collections.Generic;

namespace Prism.Navigation
{
    /// <summary>
    /// Values passed by reference between view models. Values from a URI query are strings.
    /// </summary>
    public class NavigationParameters : IEnumerable<KeyValuePair<string, object>>
    {
        internal const string NavigationModeKey = "__NavigationMode";

        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        /// <summary>
        /// Null for a missing key.
        /// </summary>
        public object this[string key] => _values.TryGetValue(key, out var value) ? value : null;

        /// <summary>
        /// Adding a key that is already there replaces its value.
        /// </summary>
        public void Add(string key, object value)
        {
            _values[key] = value;
        }

        public bool ContainsKey(string key)
        {
            return _values.ContainsKey(key);
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return _values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// A fresh object with the given entries, then the query entries, then "__NavigationMode".
        /// </summary>
        internal static NavigationParameters Create(NavigationMode mode, NavigationParameters given = null, NavigationParameters query = null)
        {
            var result = new NavigationParameters();
            foreach (var source in new[] { given, query })
            {
                if (source == null)
                {
                    continue;
                }
                foreach (var pair in source)
                {
                    result.Add(pair.Key, pair.Value);
                }
            }
            result.Add(NavigationModeKey, mode);
            return result;
        }
    }
}
