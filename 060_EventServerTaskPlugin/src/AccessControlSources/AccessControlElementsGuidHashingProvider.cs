/*
 * Derives hashed GUIDs for access control elements and caches them for the life of the process.
 * Each method walks the elements grouped by system manager and takes a base Guid, either the
 * plugin id or the system id. It hashes that base together with the element id once with MD5 and
 * once with SHA-1, and keeps the first pair seen for each MD5 value. GetAll returns formatted
 * string pairs for the elements plus one Guid.Empty entry. GetEvents, GetGroups and GetSubKinds
 * each return an MD5-to-SHA-1 map for one family of elements. Results are held in static fields,
 * so all instances share them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EventServerTaskPlugin.AccessControlCategories;
using VideoOS.Platform.AccessControl.Elements;
using VideoOS.Platform.AccessControl.Internal;
using VideoOS.Platform.AccessControl.Internal.AccessControlSystem;

namespace EventServerTaskPlugin.AccessControlSources
{
    internal static class CombineGuidHelper
    {
        /// <summary>
        /// Combines two Guids into one unique Guid
        /// </summary>
        /// <param name="id">The first originalGuid. This is gonna be the unique guids based on its id (e.g door Id or unit id) </param>
        /// <param name="kind">The second originalGuid. This is gonna be guids that stands for the kinds (e.g AccessControlDoorKind or AccessControlEventSourceKind)</param>
        /// <returns>A new guid being a combination of the two.</returns>
        public static Guid CombineGuids(Guid id, Guid kind)
        {
            // XORs the 16 bytes of the two Guids pair by pair, and Zip yields exactly 16 bytes for
            // the Guid constructor. XOR makes argument order irrelevant and reversible: combining
            // the result with the same kind again gives back id, and combining a Guid with itself
            // gives Guid.Empty.
            return new Guid(id.ToByteArray().Zip(kind.ToByteArray(), (x, y) => (byte)(x ^ y)).ToArray());
        }
    }

    internal sealed class AccessControlElementsGuidHashingProvider : IAccessControlElementsGuidHashingProvider
    {
        private readonly IAccessControlElementsProvider _accessControlElementsProvider;
        private readonly IMd5GuidHashingCreator _md5GuidHashingCreator;
        private readonly ISha1GuidHashingCreator _sha1GuidHashingCreator;
        private readonly IDoorGuidFormatProviderFactory _doorGuidFormatProviderFactory;
        
        /// <summary>
        /// Static caches are filled on the first call of the matching method and never reset. A
        /// later instance built with other providers still returns these first results.
        /// </summary>
        private static IEnumerable<KeyValuePair<Guid, Guid>> _events;
        private static IEnumerable<KeyValuePair<Guid, Guid>> _groups;
        private static IEnumerable<KeyValuePair<Guid, Guid>>  _subKinds;
        private static List<HashedElement> _all;

        public AccessControlElementsGuidHashingProvider(IAccessControlElementsProvider accessControlElementsProvider, IMd5GuidHashingCreator md5GuidHashingCreator, ISha1GuidHashingCreator sha1GuidHashingCreator, IDoorGuidFormatProviderFactory doorGuidFormatProviderFactory)
        {
            _accessControlElementsProvider = accessControlElementsProvider;
            _md5GuidHashingCreator = md5GuidHashingCreator;
            _sha1GuidHashingCreator = sha1GuidHashingCreator;
            _doorGuidFormatProviderFactory = doorGuidFormatProviderFactory;
        }

        public IEnumerable<HashedElement> GetAll()
        {
            if (_all == null)
            {
                var allElementUnhashed = new List<HashedElement>();

                // This provider is built without a system manager. It is used only to format the
                // Guid.Empty entry appended after the loop.
                var ff = _doorGuidFormatProviderFactory.CreateDoorTypeFormatGuidProvider(null);

                foreach (var acSystemElements in _accessControlElementsProvider.GetAccessControlElements())
                {
                    var acSystemManager = acSystemElements.Key;
                    var ddd = _doorGuidFormatProviderFactory.CreateDoorTypeFormatGuidProvider(acSystemManager);

                    foreach (var acElement in acSystemElements.Value)
                    {
                        // Type elements use the plugin id as base, so the same type id under two
                        // systems of one plugin hashes alike. Other elements use the system id.
                        var originalGuid = (acElement is ACType) ? acSystemManager.PluginId : acSystemManager.Id;
                        // MD5 hashes the text of the base Guid followed by the element id, while
                        // SHA-1 receives the two values separately.
                        var md5Guid = _md5GuidHashingCreator.Create(originalGuid.ToString() + acElement.Id);
                        var sha1Guid = _sha1GuidHashingCreator.Create(originalGuid, acElement.Id);

                        // Duplicates are found by MD5 text with a linear scan, so the first
                        // element producing a given hash wins and later ones are dropped.
                        if (!allElementUnhashed.Any(x => x.Md5Guid.Equals(md5Guid.ToString())))
                        {
                            // The system's format provider decides from the SHA-1 hash whether
                            // both hashes get their special format. Otherwise the special fields
                            // repeat the plain strings.
                            var isDoorType = ddd.IsSpecialFormat(sha1Guid);
                            var md5FormattedGUID = isDoorType ? ddd.GetSpecialMd5Format(md5Guid) : md5Guid.ToString();
                            var sha1FormattedGUID = isDoorType ? ddd.GetSpecialSha1Format(sha1Guid) : sha1Guid.ToString();

                            allElementUnhashed.Add(new HashedElement()
                            {
                                Md5Guid = md5Guid.ToString(),
                                Md5SpecialFormatGuid = md5FormattedGUID,
                                Sha1Guid = sha1Guid.ToString(),
                                Sha1SpecialFormatGuid = sha1FormattedGUID
                            });
                        }
                    }
                }

                // This entry is appended unconditionally, so the list holds at least one element
                // even when no systems or elements exist.
                allElementUnhashed.Add(new HashedElement()
                {
                    Md5Guid = Guid.Empty.ToString(),
                    Md5SpecialFormatGuid = ff.GetSpecialMd5Format(Guid.Empty),
                    Sha1Guid = Guid.Empty.ToString(),
                    Sha1SpecialFormatGuid = ff.GetSpecialSha1Format(Guid.Empty)
                });

                _all = allElementUnhashed;
            }

            return _all;
        }

        public IEnumerable<KeyValuePair<Guid, Guid>> GetEvents()
        {
            if (_events == null)
            {
                // SortedList keeps the result ordered by MD5 Guid. The key check lets the first
                // SHA-1 value for a repeated MD5 win.
                var events = new SortedList<Guid, Guid>();
                
                foreach (var acSystemElements in _accessControlElementsProvider.GetAccessControlElements())
                {
                    var acSystemManager = acSystemElements.Key;
                    var acEventElements = acSystemElements.Value.Where(x => x is ACEventType);

                    foreach (var acElement in acEventElements)
                    {
                        var originalGuid = (acElement is ACType) ? acSystemManager.PluginId : acSystemManager.Id;
                        // Guid plus string concatenates text, giving the same MD5 input as in
                        // GetAll.
                        var md5HashedGuid = _md5GuidHashingCreator.Create(originalGuid + acElement.Id);
                        var sha1HashedGuid = _sha1GuidHashingCreator.Create(originalGuid, acElement.Id);
                        
                        if (!events.ContainsKey(md5HashedGuid))
                        {
                            events.Add(md5HashedGuid, sha1HashedGuid);
                        }
                    }
                }

                _events = events;
            }

            return _events;
        }

        public IEnumerable<KeyValuePair<Guid,Guid>> GetGroups()
        {
            if (_groups == null)
            {
                var groups = new SortedList<Guid, Guid>();
                
                foreach (var acSystemElements in _accessControlElementsProvider.GetAccessControlElements())
                {
                    var acSystemManager = acSystemElements.Key;
                    var acGroupElements =
                        acSystemElements.Value.Where(x => x is ACUnit || x is ACServer);

                    foreach (var acElement in acGroupElements)
                    {
                        // Units and servers always use the system id as base, never the plugin id.
                        var originalGuid = acSystemManager.Id;
                        var md5Id = _md5GuidHashingCreator.Create(originalGuid + acElement.Id);
                        var sha1Id = _sha1GuidHashingCreator.Create(originalGuid, acElement.Id);
                        // Both hashes are XORed with the event source kind. XORing a result with
                        // that kind again recovers the plain MD5 or SHA-1 hash.
                        var md5Guid = CombineGuidHelper.CombineGuids(md5Id, AccessControlKind.AccessControlEventSourceKind);
                        var sha1Guid = CombineGuidHelper.CombineGuids(sha1Id, AccessControlKind.AccessControlEventSourceKind);

                        if (!groups.ContainsKey(md5Guid))
                        {
                            groups.Add(md5Guid, sha1Guid);
                        }
                    }
                }

                _groups = groups;
            }
            return _groups;
        }

        public IEnumerable<KeyValuePair<Guid,Guid>> GetSubKinds()
        {
            if (_subKinds == null)
            {
                var subKinds = new SortedList<Guid, Guid>();
                
                foreach (var acSystemElementManager in _accessControlElementsProvider.GetAccessControlElements())
                {
                    var acSystemManager = acSystemElementManager.Key;
                    var acUnitTypeManagers = acSystemElementManager.Value.Where(x => x is ACUnitType);

                    foreach (var aCElement in acUnitTypeManagers)
                    {
                        // Unit types use the plugin id as base, so the same unit type reported by
                        // several systems of one plugin collapses to one entry.
                        var originalGuid = acSystemManager.PluginId;
                        var md5HashedGuid = _md5GuidHashingCreator.Create(originalGuid + aCElement.Id);
                        var sha1HashedGuid = _sha1GuidHashingCreator.Create(originalGuid, aCElement.Id);

                        if (!subKinds.ContainsKey(md5HashedGuid))
                        {
                            subKinds.Add(md5HashedGuid, sha1HashedGuid);
                        }
                    }
                }

                _subKinds = subKinds;
            }

            return _subKinds;
        }
    }
}
