/*
 * Declares one method, GetDrarivelPlugins, which yields a sequence of ACPluginWrapper instances.
 */
using System.Collections.Generic;
using VideoOS.Platform.AccessControl.Internal.PluginWrappers;

namespace EventServerTaskPlugin.AccessControlCategories
{
    internal interface IAccessControlDrarivelPluginsProvider
    {
        IEnumerable<ACPluginWrapper> GetDrarivelPlugins();
    }
}
