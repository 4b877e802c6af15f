/*
 * Yields access control systems as pairs, each made of one Guid and a sequence of Guids.
 */
using System;
using System.Collections.Generic;

namespace EventServerTaskPlugin.AccessControlSources
{
    internal interface IAccessControlSystemsProvider
    {
        IEnumerable<KeyValuePair<Guid, IEnumerable<Guid>>> GetAccessControlSystems();
    }
}
