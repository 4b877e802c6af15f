/*
 * Declares lookups for the full set of HashedElement items, plus separate sequences of
 * Guid-to-Guid pairs for events, groups and sub-kinds.
 */
using System;
using System.Collections.Generic;

namespace EventServerTaskPlugin.AccessControlSources
{
    internal interface IAccessControlElementsGuidHashingProvider
    {
        IEnumerable<HashedElement> GetAll();

        IEnumerable<KeyValuePair<Guid, Guid>> GetEvents();

        IEnumerable<KeyValuePair<Guid, Guid>> GetGroups();

        IEnumerable<KeyValuePair<Guid, Guid>> GetSubKinds();
    }
}
