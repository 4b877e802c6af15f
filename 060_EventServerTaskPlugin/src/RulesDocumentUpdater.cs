/*
 * Rewrites the event rules in a RuleXDocument so that their old access control IDs become the
 * hashed ones. Update makes three passes over event rules, replacing event types, source IDs and
 * group IDs that appear in the providers' maps. It sets the document's Modified flag whenever it
 * changes a value. Nodes are edited in place, so the ref argument is never reassigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using EventServerInstallerCommon.ExtensionMethod;
using EventServerInstallerCommon.XmlDocument;
using EventServerTaskPlugin.AccessControlCategories;
using EventServerTaskPlugin.AccessControlSources;
using VideoOS.Installer.Common.Utilities;
using VideoOS.Utilities.Validation;

namespace EventServerTaskPlugin
{
    internal sealed class RulesDocumentUpdater : IXmlDocumentUpdater
    {
        private readonly IAccessControlElementsGuidHashingProvider _accessControlElementsGuidHashingProvider;
        private readonly IAccessControlCategoriesGuidHashingProvider _accessControlCategoriesGuidHashingProvider;

        public RulesDocumentUpdater(
            IAccessControlCategoriesGuidHashingProvider accessControlCategoriesGuidHashingProvider,
            IAccessControlElementsGuidHashingProvider accessControlElementsGuidHashingProvider)
        {
            _accessControlCategoriesGuidHashingProvider = accessControlCategoriesGuidHashingProvider;
            _accessControlElementsGuidHashingProvider = accessControlElementsGuidHashingProvider;
        }

        public void Update(ref XDocument xmlDocument)
        {
            // The as-cast gives null for any XDocument that is not a RuleXDocument.
            var localRuleDocumentRepository = xmlDocument as RuleXDocument;
            localRuleDocumentRepository.NullCheck();

            //Update the categories inside ruleXDocument where unhashed categories are being mapped to its hashed values.
            var categories = _accessControlCategoriesGuidHashingProvider.GetCategories().ToDictionary(p => Guid.Parse(p.Key), p => p.Value);
            var accessControlEvents = _accessControlElementsGuidHashingProvider.GetEvents();
            // Event entries are merged into the category map so that one lookup covers both.
            // Category keys must parse as GUIDs, or Guid.Parse throws.
            categories.AddRange(accessControlEvents.ToDictionary(p => p.Key, p => p.Value.ToString()));

            // Matches EventType elements at any depth under a RuleType whose type attribute is
            // Event.
            var eventTypes = localRuleDocumentRepository.XPathSelectElements(@"//RuleType[@type='Event']//EventType");

            foreach (var eventType in eventTypes)
            {
                // Each EventType value must be a GUID string, and Guid.Parse throws on anything
                // else. Parsing makes the lookup compare GUID values, so the text's casing and
                // format do not matter.
                var eventTypeGuid = Guid.Parse(eventType.Value);

                if (categories.ContainsKey(eventTypeGuid))
                {
                    eventType.Value = categories[eventTypeGuid];
                    localRuleDocumentRepository.Modified = true;
                }
            }

            //Update the sources inside ruleXDocument where unhashed sources are being mapped to its hashed values.
            var sources = _accessControlElementsGuidHashingProvider.GetAll();
            var sourceIds = localRuleDocumentRepository.XPathSelectElements(@"//RuleType[@type='Event']/Sources/SourceList/SourceId");

            foreach (var sourceId in sourceIds)
            {
                // Unlike the GUID lookups, source IDs are matched by an exact, case-sensitive
                // string comparison with Md5Guid, and the first match wins. SourceId is only found
                // on the direct path under RuleType, not at any depth.
                var source = sources.FirstOrDefault(p => p.Md5Guid.Equals(sourceId.Value));

                if (source != null)
                {
                    sourceId.Value = source.Sha1Guid;
                    localRuleDocumentRepository.Modified = true;
                }
            }

            //Update the group sources inside ruleXDocument where unhashed group sources are being mapped to its hashed values.
            var groups = _accessControlElementsGuidHashingProvider.GetGroups().ToDictionary(g => g.Key, g => g.Value);
            // Groups use the same direct path as sources, and ToDictionary throws if the provider
            // returns the same key twice.
            var groupIds = localRuleDocumentRepository.XPathSelectElements(@"//RuleType[@type='Event']/Sources/GroupList/GroupId");

            foreach (var groupId in groupIds)
            {
                var groupIdGuid = Guid.Parse(groupId.Value);

                if (groups.ContainsKey(groupIdGuid))
                {
                    groupId.Value = groups[groupIdGuid].ToString();
                    localRuleDocumentRepository.Modified = true;
                }
            }
        }
    }
}
