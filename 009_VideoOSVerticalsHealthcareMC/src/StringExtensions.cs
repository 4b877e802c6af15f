/*
 * Returns false for a null source, because the lifted comparison null >= 0 evaluates to false.
 */
using System;

namespace VideoOS.Verticals.Healthcare.MC
{
    public static class StringExtensions
    {
        public static bool Contains(this string source, string toCheck, StringComparison comp)
        {
            return source?.IndexOf(toCheck, comp) >= 0;
        }
    }
}
