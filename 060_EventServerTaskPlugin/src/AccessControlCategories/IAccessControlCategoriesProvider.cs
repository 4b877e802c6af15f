/*
 * Declares a source of category names: built-in ones, built-in door ones, and a list of Drarivel
 * plugin categories keyed by Guid.
 */
using System;
using System.Collections.Generic;

namespace EventServerTaskPlugin.AccessControlCategories
{
    public interface IAccessControlCategoriesProvider
    {
        IEnumerable<string> GetBuiltInCategories();

        IEnumerable<string> GetBuiltInDoorCategories();

        IEnumerable<KeyValuePair<Guid, List<string>>> GetDrarivelPluginsCategories();
    }
}
