/*
 * Declares two lookups that each yield string pairs: one for general categories and one for
 * built-in door categories.
 */
using System.Collections.Generic;

namespace EventServerTaskPlugin.AccessControlCategories
{
    internal interface IAccessControlCategoriesGuidHashingProvider
    {
        IEnumerable<KeyValuePair<string, string>> GetCategories();

        IEnumerable<KeyValuePair<string, string>> GetBuiltInDoorCategories();
    }
}
