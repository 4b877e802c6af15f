/*
 * Produces, once per instance, the list of access control system managers that the configuration
 * backs. Systems are kept only if their key matches the id of a Drarivel plugin. The system ids of
 * those systems then filter the entries read from the local repository and from the database
 * repository. Each matching entry becomes a manager built from its key, parsed as a Guid, and its
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EventServerInstallerCommon.XmlDocument;
using EventServerTaskPlugin.AccessControlCategories;
using EventServerTaskPlugin.Annotations;
using VideoOS.Platform.AccessControl.Internal.AccessControlSystem;
using VideoOS.Utilities.Validation;

namespace EventServerTaskPlugin.AccessControlSources
{
    internal sealed class AccessControlSystemManagerProvider : IAccessControlSystemManagerProvider
    {
        [NotNull] private readonly IAccessControlDrarivelPluginsProvider _accessControlDrarivelPluginsProvider;
        [NotNull] private readonly IAccessControlSystemsProvider _accessControlSystemsProvider;
        [NotNull] private readonly IXmlRepositoryReader<KeyValuePair<string, string>> _xmlLocalRepositoryReader;
        [NotNull] private readonly IXmlRepositoryReader<KeyValuePair<string, string>> _xmlDatabaseRepositoryReader;

        /// <summary>
        /// Null until the property is first read. After that it holds the cached list, even when
        /// that list is empty.
        /// </summary>
        [CanBeNull] private List<AccessControlSystemManager> _accessControlSystemManagers;

        public AccessControlSystemManagerProvider(
            [NotNull] IAccessControlDrarivelPluginsProvider accessControlDrarivelPluginsProvider,
            [NotNull] IAccessControlSystemsProvider accessControlSystemsProvider,
            [NotNull] IXmlRepositoryReader<KeyValuePair<string, string>> xmlLocalRepositoryReader,
            [NotNull] IXmlRepositoryReader<KeyValuePair<string, string>> xmlDatabaseRepositoryReader)
        {
            _ = accessControlDrarivelPluginsProvider.NullCheck(nameof(accessControlDrarivelPluginsProvider));
            _ = accessControlSystemsProvider.NullCheck(nameof(accessControlSystemsProvider));
            _ = xmlLocalRepositoryReader.NullCheck(nameof(xmlLocalRepositoryReader));
            _ = xmlDatabaseRepositoryReader.NullCheck(nameof(xmlDatabaseRepositoryReader));

            _accessControlSystemsProvider = accessControlSystemsProvider;
            _accessControlDrarivelPluginsProvider = accessControlDrarivelPluginsProvider;
            _xmlLocalRepositoryReader = xmlLocalRepositoryReader;
            _xmlDatabaseRepositoryReader = xmlDatabaseRepositoryReader;
        }

        [NotNull]
        public IEnumerable<AccessControlSystemManager> AccessControlSystemManagers
        {
            get
            {
                if (_accessControlSystemManagers == null)
                {
                    _accessControlSystemManagers = new List<AccessControlSystemManager>();
                    var accessControlDrarivelPlugins = _accessControlDrarivelPluginsProvider.GetDrarivelPlugins().ToList();
                    var accessControlSystems = _accessControlSystemsProvider.GetAccessControlSystems().ToList();
                    // A system whose key names no known plugin is dropped here, so its ids can
                    // never match a configuration entry.
                    var accessControlSystemsWithPluginId = accessControlSystems.Where(x => accessControlDrarivelPlugins.Any(y => y.Id.Equals(x.Key)));
                    var existingSystemIds = accessControlSystemsWithPluginId.SelectMany(x => x.Value).ToList();

                    // Local entries come before database entries, so managers keep that order. An
                    // id present in both sources yields two managers.
                    var accessControlSystemXmlData = _xmlLocalRepositoryReader.Get().ToList();
                    var databaseConfigurationData = _xmlDatabaseRepositoryReader.Get().ToList();
                    var xmlData = accessControlSystemXmlData.Concat(databaseConfigurationData);

                    foreach (var configurationData in xmlData)
                    {
                        // Matching is exact string equality between each id's ToString and the
                        // entry key, so a key written in another text form of the same id is
                        // skipped.
                        if (existingSystemIds.Any(x => x.ToString().Equals(configurationData.Key)))
                        {
                            var accessControlSystemManager = new AccessControlSystemManager(new Guid(configurationData.Key), configurationData.Value);
                            _accessControlSystemManagers.Add(accessControlSystemManager);
                        }
                    }
                }
                return _accessControlSystemManagers;
            }
        }
    }
}
