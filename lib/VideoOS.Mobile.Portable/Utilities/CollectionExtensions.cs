using System;
using System.Collections.Generic;
using System.Linq;

namespace VideoOS.Mobile.Portable.Utilities
{
    public static class CollectionExtensions
    {
        public static void Foreach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
                action(item);
        }

        /// <summary>
        /// Copies every entry of source into target; an existing key is replaced only when overwrite is true.
        /// </summary>
        public static void AddRange<TKey, TValue>(this IDictionary<TKey, TValue> target, IDictionary<TKey, TValue> source, bool overwrite)
        {
            if (source == null)
                return;
            foreach (var kvp in source)
            {
                if (!target.ContainsKey(kvp.Key))
                    target.Add(kvp.Key, kvp.Value);
                else if (overwrite)
                    target[kvp.Key] = kvp.Value;
            }
        }

        /// <summary>
        /// Keys of first that second lacks; a null dictionary counts as empty.
        /// </summary>
        public static IEnumerable<TKey> SafeExcept<TKey, TValue>(this IDictionary<TKey, TValue> first, IDictionary<TKey, TValue> second)
        {
            if (first == null)
                return Enumerable.Empty<TKey>();
            return second == null ? first.Keys.ToList() : first.Keys.Where(key => !second.ContainsKey(key)).ToList();
        }

        /// <summary>
        /// Keys held by both for which match(first value, second value) is true.
        /// </summary>
        public static IEnumerable<TKey> SafeIntersect<TKey, TValue>(this IDictionary<TKey, TValue> first, IDictionary<TKey, TValue> second, Func<TValue, TValue, bool> match)
        {
            if (first == null || second == null)
                return Enumerable.Empty<TKey>();
            return first.Where(kvp => second.ContainsKey(kvp.Key) && match(kvp.Value, second[kvp.Key])).Select(kvp => kvp.Key).ToList();
        }
    }
}
