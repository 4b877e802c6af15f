/*
 * Returns the set of password property names for one ACPluginWrapper; the argument and the
 * returned HashSet are both annotated non-null.
 */
using System.Collections.Generic;
using VideoOS.Platform.AccessControl.Internal.PluginWrappers;

namespace EventServerTaskPlugin.AccessControlSources
{
    internal interface IAccessControlPluginPropertyProvider
    {
        [EventServerTaskPlugin.Annotations.NotNull]
        HashSet<string> GetPasswordPropertiesName([EventServerTaskPlugin.Annotations.NotNull] ACPluginWrapper acPluginWrapper);
    }
}
