/*
 * Orders DynamicPropertyDescriptor instances by Category, then Order, then DisplayName, with both
 * string comparisons ordinal.
 */
using System;
using System.Collections;

namespace WelveDex.CustomProperties
{
    public class SortPropertiesDescriptor : IComparer
    {
        int IComparer.Compare(object a, object b)
        {
            // Both arguments must be DynamicPropertyDescriptor; any other type throws on the cast.
            var descriptor1 = (DynamicPropertyDescriptor)a;
            var descriptor2 = (DynamicPropertyDescriptor)b;

            var result = String.CompareOrdinal(descriptor1.Category, descriptor2.Category);
            if (result != 0)
                return result;

            if (descriptor1.Order < descriptor2.Order)
                return -1;
            if (descriptor1.Order > descriptor2.Order)
                return 1;
            if (descriptor1.Order == descriptor2.Order)
                return String.CompareOrdinal(descriptor1.DisplayName, descriptor2.DisplayName);

            return 1;
        }
    }
}
