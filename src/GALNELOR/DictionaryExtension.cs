/*
 * Dictionary lookups that return a fallback instead of throwing when a key is missing, plus a
 * filter that appends matching values to a list the caller supplies.
 */
using System;
using System.Collections.Generic;

namespace GALNELOR {
    public static class DictionaryExtension
    {
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            TValue ret;
            // On a miss TryGetValue leaves ret at default(TValue), so a missing key gives null or
            // zero.
            dictionary.TryGetValue(key, out ret);
            return ret;
        }

        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue)
        {
            TValue ret;
            return dictionary.TryGetValue(key, out ret) ? ret : defaultValue;
        }

        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TValue> provider)
        {
            TValue ret;
            // The provider runs only on a miss, so a costly fallback is built only when needed.
            return dictionary.TryGetValue(key, out ret) ? ret : provider();
        }

        public static bool FindObjects<KeyType, ValueType>(this Dictionary<KeyType, ValueType> sources, Predicate<ValueType> predicate, List<ValueType> addResultToList)
        {
            var enumerator = sources.Values.GetEnumerator();
            while(enumerator.MoveNext()) {
                var item = enumerator.Current;
                if (predicate(item))
                    addResultToList.Add(item);
            }

            // The result reflects the whole list, so items already in it before the call make this
            // true even when nothing matched.
            return addResultToList.Count > 0;
        }
    }

}
