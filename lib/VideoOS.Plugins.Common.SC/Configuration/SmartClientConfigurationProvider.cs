using System;
using System.Linq;
using VideoOS.Plugins.Common.Data;
using VideoOS.Plugins.Common.Settings;

namespace VideoOS.Plugins.Common.SC.Configuration
{
    /// <summary>
    /// The desktop client's reader of a plug-in's stored configuration. A configuration is kept per
    /// bundle, and every bundle's devices are those of the plug-in's licence, so the configuration
    /// of a device is the plug-in's stored one; null when none is stored.
    /// </summary>
    public abstract class SmartClientConfigurationProvider : ConfigurationProvider, IConfigurationProvider
    {
        public PluginConfiguration GetByDevice(Guid pluginId, Guid deviceId, Guid configurationKind)
        {
            return GetPluginConfiguration(pluginId, configurationKind).FirstOrDefault();
        }
    }
}
