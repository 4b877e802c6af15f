using System;
using VideoOS.Plugins.Common.Settings;

namespace VideoOS.Plugins.Common.SC.Configuration
{
    /// <summary>
    /// Reads, in the desktop client, the stored configuration that applies to one device.
    /// </summary>
    public interface IConfigurationProvider
    {
        PluginConfiguration GetByDevice(Guid pluginId, Guid deviceId, Guid configurationKind);
    }
}
