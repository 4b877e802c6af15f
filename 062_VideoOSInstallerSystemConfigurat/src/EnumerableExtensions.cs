/*
 * Runs an action on each item of any sequence in order, as List<T>.ForEach does for lists.
 */
using System;
using System.Collections.Generic;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    internal static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
            {
                action(item);
            }
        }
    }
}
