/*
 * Exposes the AccessControlSystemManager instances as a read-only sequence that is annotated as
 * never null.
 */
using System.Collections.Generic;
using VideoOS.Platform.AccessControl.Internal.AccessControlSystem;

namespace EventServerTaskPlugin.AccessControlSources
{
    internal interface IAccessControlSystemManagerProvider
    {
        [EventServerTaskPlugin.Annotations.NotNull]
        IEnumerable<AccessControlSystemManager> AccessControlSystemManagers { get; }
    }
}
