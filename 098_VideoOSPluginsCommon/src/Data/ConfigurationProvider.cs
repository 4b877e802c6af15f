using System;
using System.Collections.Generic;
using System.Linq;
using VideoOS.Plugins.Common.Settings;

namespace VideoOS.Plugins.Common.Data
{
    /// <summary>
    /// Reads a plug-in's stored configuration items of one kind and wraps each in the plug-in's
    /// own configuration class.
    /// </summary>
    public abstract class ConfigurationProvider
    {
        protected abstract PluginConfiguration CreatePluginConfiguration(VideoOS.Platform.Item item);

        public IEnumerable<PluginConfiguration> GetPluginConfiguration(Guid pluginId, Guid configurationKind)
        {
            return VideoOS.Platform.Configuration.Instance.GetItemConfigurations(pluginId, null, configurationKind)
                .Select(CreatePluginConfiguration).ToList();
        }
    }
}
