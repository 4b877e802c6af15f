/*
 * Applies the same ID mapping as the key/value updater to a whole XML document. Update turns the
 * document into text and runs case-insensitive regex replaces over it, first for each category
 * pair and then for each element's special-format and plain IDs. It parses the result into a new
 * XDocument and hands that back through the ref parameter. Callers must therefore use the returned
 * reference, not the one they passed in.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using EventServerInstallerCommon.XmlDocument;
using EventServerTaskPlugin.AccessControlCategories;
using EventServerTaskPlugin.AccessControlSources;
using VideoOS.Installer.Common.Utilities;
using VideoOS.Utilities.Validation;

namespace EventServerTaskPlugin
{
    internal sealed class ConfigurationDocumentUpdater : IXmlDocumentUpdater
    {
        private readonly IAccessControlCategoriesGuidHashingProvider _accessControlCategoriesGuidHashingProvider;
        private readonly IAccessControlElementsGuidHashingProvider _accessControlElementsGuidHashingProvider;

        public ConfigurationDocumentUpdater(
            IAccessControlCategoriesGuidHashingProvider accessControlCategoriesGuidHashingProvider,
            IAccessControlElementsGuidHashingProvider accessControlElementsGuidHashingProvider)
        {
            _accessControlCategoriesGuidHashingProvider = accessControlCategoriesGuidHashingProvider;
            _accessControlElementsGuidHashingProvider = accessControlElementsGuidHashingProvider;
        }

        public void Update(ref XDocument xmlDocument)
        {
            // A null document stays null, and the providers are not read.
            if (xmlDocument == null)
            {
                return;
            }

            // ToString leaves out the XML declaration, so the reparsed document has none even if
            // the original had one.
            var result = xmlDocument.ToString();
            var categories = _accessControlCategoriesGuidHashingProvider.GetCategories().ToList();
            var items = _accessControlElementsGuidHashingProvider.GetAll().ToList();
            
            foreach (var category in categories)
            {
                if (category.Key != null && category.Value != null)
                {
                    result = Regex.Replace(result, category.Key.ToLowerInvariant(),
                        category.Value.ToLowerInvariant(), RegexOptions.IgnoreCase);
                }
            }

            foreach (var item in items)
            {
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


            // Parse throws if a replacement broke the markup. In that case the caller keeps the
            // old document, because the ref is assigned only after a successful parse.
            xmlDocument = XDocument.Parse(result);
        }
    }
}
