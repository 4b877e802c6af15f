using System;
using System.Collections.Generic;

namespace VideoOS.Transact.AdminPlugin.UserControls.HexEditor
{
    /// <summary>
    /// String comparer for <see cref="HexEditFilter"/> objects.
    /// </summary>
    public sealed class FilterComparer : IComparer<HexEditFilter>
    {
        /// <summary>
        /// Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other.
        /// </summary>
        /// <param name="first">The first object to compare.</param>
        /// <param name="second">The second object to compare.</param>
        /// <returns>A signed integer that indicates the relative values of <paramref name="first" /> and <paramref name="second" />.If <paramref name="first" /> is less than
        ///     <paramref name="second" />, the return value is less than zero. If <paramref name="first" /> equals <paramref name="second" />, the
        ///     return value is zero. If <paramref name="first" /> is greater than <paramref name="second" />, the return value is greater than zero.</returns>
        int IComparer<HexEditFilter>.Compare(HexEditFilter first, HexEditFilter second)
        {
            int result;
            
            // Null sorts after any filter, and a null Filter string sorts after any non-null one,
            // so incomplete entries collect at the end.
            if (first == null && second == null)
            {
                result = 0;
            }
            else if (first == null)
            {
                result = 1;
            }
            else if (second == null)
            {
                result = -1;
            }
            else if (first.Filter == null && second.Filter == null)
            {
                result = 0;
            }
            else if (first.Filter == null)
            {
                result = 1;
            }
            else if (second.Filter == null)
            {
                result = -1;
            }
            else
            {
                // Ordinal comparison orders hex strings by character code, independent of culture.
                result = string.Compare(first.Filter, second.Filter, StringComparison.Ordinal);
            }

            return result;
        }
    }
}
