/*
 * Builds pairs that map an MD5-derived GUID string for each access control category to a GUID
 * string from the injected second creator. It covers built-in categories, categories reported by
 * plugins, and a separate set of built-in door categories. Raw category names come from the
 * categories provider, and each name goes through both hashing creators. Results are cached in
 * static fields, so the first call on any instance decides what every later instance returns.
 */
using VideoOS.Utilities.Validation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EventServerTaskPlugin.AccessControlCategories
{
    internal class AccessControlCategoriesGuidHashingProvider : IAccessControlCategoriesGuidHashingProvider
    {
        private readonly IAccessControlCategoriesProvider _accessCategoriesProvider;
        private readonly IMd5GuidHashingCreator _md5GuidHashingCreator;
        private readonly ISha1GuidHashingCreator _sha1GuidHashingCreator;
        /// <summary>
        /// Holds a deferred Concat of two iterator methods rather than a materialized list, so the
        /// hashing runs again each time the result is enumerated.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, string>> _categories;
        private static IEnumerable<KeyValuePair<string, string>> _buildInDoorCategories;

        public AccessControlCategoriesGuidHashingProvider(IAccessControlCategoriesProvider accessControlCategoriesProvider, IMd5GuidHashingCreator guidHashingCreator, ISha1GuidHashingCreator sha1GuidHashingCreator)
        {
            accessControlCategoriesProvider.NullCheck(nameof(accessControlCategoriesProvider));
            guidHashingCreator.NullCheck(nameof(guidHashingCreator));
            sha1GuidHashingCreator.NullCheck(nameof(sha1GuidHashingCreator));

            _accessCategoriesProvider = accessControlCategoriesProvider;
            _md5GuidHashingCreator = guidHashingCreator;
            _sha1GuidHashingCreator = sha1GuidHashingCreator;

        }
        
        public IEnumerable<KeyValuePair<string, string>> GetCategories()
        {
            if (_categories == null)
            {
                var builtInCategories = _accessCategoriesProvider.GetBuiltInCategories();
                var drarivelPluginsCategories = _accessCategoriesProvider.GetDrarivelPluginsCategories();

                // Nothing is hashed at this point; the provider calls above have run, but both
                // iterators only execute when the caller enumerates the cached sequence.
                _categories = GetBuiltInCategories(builtInCategories).Concat(GetDrarivelPluginsCategories(drarivelPluginsCategories));
            }

            return _categories;
        }

        public IEnumerable<KeyValuePair<string, string>> GetBuiltInDoorCategories()
        {
            if (_buildInDoorCategories == null)
            {
                var doorCategories = _accessCategoriesProvider.GetBuiltInDoorCategories();

                var buildInDoorCategories = new Dictionary<string, string>();
                foreach (var doorCategory in doorCategories)
                {
                    // Built-in names use Guid.Empty as the namespace, while plugin categories use
                    // the plugin Id, so the same name from both sources yields different second
                    // values.
                    var sha1CategoriesHash = _sha1GuidHashingCreator.Create(Guid.Empty, new[] { doorCategory }).ToString();
                    var md5CategoriesHash = _md5GuidHashingCreator.Create(doorCategory).ToString();

                    // Dictionary.Add throws on a duplicate MD5 string; the field is only assigned
                    // after the loop, so a failure leaves it null and the next call retries.
                    buildInDoorCategories.Add(md5CategoriesHash, sha1CategoriesHash);
                }

                _buildInDoorCategories = buildInDoorCategories;
            }

            return _buildInDoorCategories;
        }

        private IEnumerable<KeyValuePair<string, string>> GetBuiltInCategories(IEnumerable<string> categories)
        {
            foreach (var builtInCategory in categories)
            {
                var md5Hash = _md5GuidHashingCreator.Create(builtInCategory).ToString();
                var sha1Hash = _sha1GuidHashingCreator.Create(Guid.Empty, new[] { builtInCategory }).ToString();

                yield return new KeyValuePair<string, string>(md5Hash, sha1Hash);
            }
        }

        private IEnumerable<KeyValuePair<string, string>> GetDrarivelPluginsCategories(IEnumerable<KeyValuePair<Guid, List<string>>> drarivelCategories)
        {
            // Flattens each plugin into one entry per category, e.g. a plugin with categories A
            // and B gives two (Id, name) entries that share the plugin Id.
            var ids = drarivelCategories.SelectMany(f => f.Value.Select(value => new{f.Key, value})).ToList();

            foreach (var id in ids)
            {
                // The MD5 input is the plugin Guid in its default hyphenated form followed
                // directly by the category name with no separator, e.g. "<36-char guid>Door".
                var md5Hash = _md5GuidHashingCreator.Create(id.Key.ToString()+id.value).ToString();
                var sha1Hash = _sha1GuidHashingCreator.Create(id.Key, new[] { id.value}).ToString();

                yield return new KeyValuePair<string, string>(md5Hash, sha1Hash);
            }
        }
    }
}
