using System;
using System.Collections.Generic;

namespace VideoOS.Verticals.Common.MC
{
    /// <summary>
    /// Runs an action on each element of a sequence, in order.
    /// </summary>
    internal static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source) action(item);
        }
    }
}
