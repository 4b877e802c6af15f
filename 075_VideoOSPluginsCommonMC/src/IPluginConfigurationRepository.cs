using VideoOS.Plugins.Common.Settings;

namespace VideoOS.Plugins.Common.MC
{
    /// <summary>
    /// Represents repository to read and save PluginConfiguration
    /// </summary>
    public interface IPluginConfigurationRepository
    {
        /// <summary>
        /// Gets PluginConfiguration from configuration repository (DRARIVEL SDK) or an empty configuration if none exists.
        /// </summary>
        /// <returns>PluginConfiguration from configuration repository</returns>
        PluginConfiguration Get();

        /// <summary>
        /// Saves plugin configuration object
        /// </summary>
        /// <param name="configurationItem">PluginConfiguration class object to be saved</param>
        void Save(PluginConfiguration configurationItem);
    }
}
