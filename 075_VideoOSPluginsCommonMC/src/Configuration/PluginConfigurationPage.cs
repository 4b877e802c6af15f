using System;
using VideoOS.Plugins.Common.AuditLog;
using VideoOS.Plugins.Common.Settings;
using System.Windows.Controls;

namespace VideoOS.Plugins.Common.MC.Configuration
{
    /// <inheritdoc cref="ConfigurationPage"/>
    public abstract class PluginConfigurationPage : ConfigurationPage
    {
        /// <summary>
        /// Provides access to PluginConfiguration
        /// </summary>
        protected readonly IPluginConfigurationRepository ConfigurationRepository;
        
        /// <summary>
        /// Override this method to create a IPluginConfigurationRepository.
        /// </summary>
        /// <param name="pluginId"></param>
        /// <param name="configurationKind"></param>
        /// <returns>Repository</returns>
        protected abstract IPluginConfigurationRepository CreatePluginConfigurationRepository(Guid pluginId, Guid configurationKind);

        /// <summary>
        /// Holds the PluginConfiguration that will be worked with.
        /// </summary>
        protected PluginConfiguration ConfigurationItem { get; }

        /// <summary>
        /// The Bundle (=plugin) the page is for.
        /// </summary>
        public Guid BundleId { get; }

        /// <summary>
        /// Creates an instance of the PluginConfigurationPage.
        /// </summary>
        protected PluginConfigurationPage(Guid pluginId, Guid bundleId, Guid configurationKind, ILoggerProvider loggerProvider) : base(loggerProvider)
        {
            // Set before the repository is created so that an override can already read it.
            BundleId = bundleId;
            
            // Calls an abstract method from the constructor, so the subclass override runs before
            // the subclass's own constructor body; it must not depend on fields that body sets.
            ConfigurationRepository = CreatePluginConfigurationRepository(pluginId, configurationKind);
            // The configuration is loaded once, when the page is built; later changes in storage
            // are not picked up by this page.
            ConfigurationItem = ConfigurationRepository.Get();
        }
    }
}
