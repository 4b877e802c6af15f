/*
 * Yields access control elements grouped by system, pairing each AccessControlSystemManager with
 * its own sequence of ACElement items.
 */
using System.Collections.Generic;
using VideoOS.Platform.AccessControl.Elements;
using VideoOS.Platform.AccessControl.Internal.AccessControlSystem;

namespace EventServerTaskPlugin.AccessControlSources
{
    internal interface IAccessControlElementsProvider
    {
        IEnumerable<KeyValuePair<AccessControlSystemManager, IEnumerable<ACElement>>> GetAccessControlElements();
    }
}
