/*
 * Reads plugin and system ids from the first document of a local repository and the first document
 * of a database repository, and merges them into pairs of plugin GUID to system GUIDs. Entries are
 * matched by plugin GUID only, and the local entry wins on a match. The merged list is cached in a
 * static field shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EventServerInstallerCommon.XmlDocument;

namespace EventServerTaskPlugin.AccessControlSources
{
    internal sealed class AccessControlSystemsProvider : IAccessControlSystemsProvider
    {
        private readonly IDocumentRepository _localConfigurationFileRepository;
        private readonly IDocumentRepository _databaseConfigurationFileRepository;
        private readonly IXmlFileReader _xmlFileReader;
        private static List<KeyValuePair<Guid, IEnumerable<Guid>>> _accessControlSystems;

        public AccessControlSystemsProvider(IDocumentRepository localConfigurationFileRepository, IDocumentRepository databaseConfigurationFileRepository, IXmlFileReader xmlFileReader)
        {
            _localConfigurationFileRepository = localConfigurationFileRepository;
            _databaseConfigurationFileRepository = databaseConfigurationFileRepository;
            _xmlFileReader = xmlFileReader;
        }
        
        public IEnumerable<KeyValuePair<Guid, IEnumerable<Guid>>> GetAccessControlSystems()
        {
            if (_accessControlSystems == null)
            {
                // If a read below throws, this empty list stays cached and later calls return it.
                _accessControlSystems = new List<KeyValuePair<Guid, IEnumerable<Guid>>>();

                // Only the first document of each repository is used, and an empty repository
                // gives null, which the reader turns into no entries.
                var localXml = _localConfigurationFileRepository.Get().FirstOrDefault();
                var databaseXml = _databaseConfigurationFileRepository.Get().FirstOrDefault();

                var acSystemsFromLocalXml = _xmlFileReader.ReadAccessControlSystemXml(localXml);
                var acSystemsFromDatabase = _xmlFileReader.ReadAccessControlSystemXml(databaseXml);

                // Example: local has A with systems {1}, database has A with {2} and B; the result
                // is A with {1} and B, and A's systems are not combined.
                _accessControlSystems = acSystemsFromLocalXml.Union(acSystemsFromDatabase, new AccessControlSystemsKeyValuePairComparer()).ToList();
            }
            return _accessControlSystems;
        }
    }
    
    /// <summary>
    /// Treats pairs as equal when their plugin GUIDs match, ignoring the system lists.
    /// </summary>
    internal sealed class AccessControlSystemsKeyValuePairComparer : IEqualityComparer<KeyValuePair<Guid, IEnumerable<Guid>>>
    {
        public bool Equals(KeyValuePair<Guid, IEnumerable<Guid>> x, KeyValuePair<Guid, IEnumerable<Guid>> y)
        {
            return object.Equals(x.Key, y.Key);
        }

        public int GetHashCode(KeyValuePair<Guid, IEnumerable<Guid>> obj)
        {
            return obj.Key.GetHashCode();
        }
    }
}
