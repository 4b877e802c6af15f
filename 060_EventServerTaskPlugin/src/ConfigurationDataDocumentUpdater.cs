/*
 * Maps the access control IDs found in a key/value document's text from their old hashed form to
 * their new one. Update takes the category pairs and element records from the two providers. It
 * then rewrites the value with one case-insensitive regex replace per pair, categories first and
 * elements after, and returns the rewritten string. The key is not used.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using EventServerInstallerCommon.XmlDocument;
using EventServerTaskPlugin.AccessControlCategories;
using EventServerTaskPlugin.AccessControlSources;

namespace EventServerTaskPlugin
{
    internal sealed class ConfigurationDataDocumentUpdater : IKeyValuePairDocumentUpdater
    {
        private readonly IAccessControlCategoriesGuidHashingProvider _accessControlCategoriesGuidHashingProvider;
        private readonly IAccessControlElementsGuidHashingProvider _accessControlElementsGuidHashingProvider;

        public ConfigurationDataDocumentUpdater(
            IAccessControlCategoriesGuidHashingProvider accessControlCategoriesGuidHashingProvider,
            IAccessControlElementsGuidHashingProvider accessControlElementsGuidHashingProvider)
        {
            _accessControlCategoriesGuidHashingProvider = accessControlCategoriesGuidHashingProvider;
            _accessControlElementsGuidHashingProvider = accessControlElementsGuidHashingProvider;
        }

        public string Update(KeyValuePair<string, string> keyValuePairDocument)
        {
            var result = keyValuePairDocument.Value;
            var categories = _accessControlCategoriesGuidHashingProvider.GetCategories().ToList();
            var items = _accessControlElementsGuidHashingProvider.GetAll().ToList();

            foreach (var category in categories)
            {
                // Pairs with a null side are skipped. Both IDs are lowercased, and IgnoreCase lets
                // text in any casing match, so a replaced ID is always written in lowercase.
                if (category.Key != null && category.Value != null)
                {
                    result = Regex.Replace(result, category.Key.ToLowerInvariant(),
                        category.Value.ToLowerInvariant(), RegexOptions.IgnoreCase);
                }
            }

            foreach (var item in items)
            {
                // The special-format pair is replaced before the plain pair. Each replacement runs
                // on the output of the ones before it, so a new ID equal to a later old ID would
                // be rewritten again.
                if (item.Md5SpecialFormatGuid != null && item.Sha1SpecialFormatGuid != null)
                {
                    result = Regex.Replace(result, item.Md5SpecialFormatGuid.ToLowerInvariant(),
                        item.Sha1SpecialFormatGuid.ToLowerInvariant(), RegexOptions.IgnoreCase);
                }

                if (item.Md5Guid != null && item.Sha1Guid != null)
                {
                    result = Regex.Replace(result, item.Md5Guid.ToLowerInvariant(),
                        item.Sha1Guid.ToLowerInvariant(), RegexOptions.IgnoreCase);
                }
            }

            return result;
        }
    }
}
