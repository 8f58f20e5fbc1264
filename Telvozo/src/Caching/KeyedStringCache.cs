/*
 * Maps each key to a string built once from a loaded format string, the prefix and a running
 * counter, and returns that same string on every later request for the key.
 */
using Localization3;
using System.Collections.Generic;
using System.Globalization;

namespace Caching {
    internal class KeyedStringCache {
        private readonly Dictionary<string, string> cache;
        private int counter;
        private readonly string prefix;

        public KeyedStringCache(string prefix) {
            cache = new Dictionary<string, string>(2048);
            this.prefix = prefix;
        }

        public string GetOrFormat(string key) {
            string existing;
            if (cache.TryGetValue(key, out existing)) {
                return existing;
            }
            // The counter is read and then incremented, so the first new key gets argument 0 and
            // the next gets 1. A repeated key returns early and uses up no number.
            string value = string.Format(CultureInfo.InvariantCulture, (string)LoadFormat(83472), prefix, counter++);
            cache[key] = value;
            return value;
        }

        internal static object LoadFormat(int id) {
            return StringTable.cwao(id);
        }
    }
}
