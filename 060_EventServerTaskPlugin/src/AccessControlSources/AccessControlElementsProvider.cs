/*
 * Pairs each access control system manager from the injected provider with the elements of its
 * configuration that are types or instances. The first call fills a static list, and later calls
 * on any instance return that list.
 */
using System.Collections.Generic;
using System.Linq;
using VideoOS.Platform.AccessControl.Elements;
using VideoOS.Platform.AccessControl.Internal.AccessControlSystem;

namespace EventServerTaskPlugin.AccessControlSources
{
    internal sealed class AccessControlElementsProvider : IAccessControlElementsProvider
    {
        private IAccessControlSystemManagerProvider AccessControlSystemManagerProvider { get; }
        /// <summary>
        /// Static, so it is shared by every instance regardless of which provider filled it.
        /// </summary>
        private static List<KeyValuePair<AccessControlSystemManager, IEnumerable<ACElement>>> _accessControlElements;

        public AccessControlElementsProvider(IAccessControlSystemManagerProvider accessControlSystemManagerProvider)
        {
            AccessControlSystemManagerProvider = accessControlSystemManagerProvider;
        }

        public IEnumerable<KeyValuePair<AccessControlSystemManager, IEnumerable<ACElement>>> GetAccessControlElements()
        {
            if (_accessControlElements == null)
            {
                // The list is assigned before the loop, so an exception from a manager leaves a
                // partial list cached for later calls.
                _accessControlElements = new List<KeyValuePair<AccessControlSystemManager, IEnumerable<ACElement>>>();

                foreach (var accessControlSystemManager in AccessControlSystemManagerProvider.AccessControlSystemManagers)
                {
                    var acElements = GetAcElementsFromAccessControlManager(accessControlSystemManager);
                    _accessControlElements.Add(new KeyValuePair<AccessControlSystemManager, IEnumerable<ACElement>>(accessControlSystemManager, acElements));
                }
            }
            
            return _accessControlElements;
        }

        private IEnumerable<ACElement> GetAcElementsFromAccessControlManager(AccessControlSystemManager accessControlSystemManager)
        {
            var acConfiguration = accessControlSystemManager.GetAcConfiguration();
            // GetAcConfiguration runs once per manager when the cache is filled, but Where is
            // deferred, so the type filter runs again on each enumeration of ACElements.
            return acConfiguration.ACElements.Where(x => x is ACType || x is ACInstance);
        }
    }
}
