using VideoOS.Plugins.Common.Settings;
using VideoOS.UI.Common.WPF.Annotations;

namespace VideoOS.Plugins.Common.MC.Configuration
{
    /// <inheritdoc cref="ConfigurationPageViewModel"/>
    public abstract class PluginConfigurationViewModel : ConfigurationPageViewModel
    {
        private readonly IPluginConfigurationRepository _configurationRepository;

        /// <summary>
        /// Holds the configuration for the plugin.
        /// </summary>
        protected readonly PluginConfiguration ConfigurationItem;

        /// <summary>
        /// Creates a configuration view model with a configuration repository.
        /// </summary>
        /// <param name="configurationItem">PluginConfiguration to work with.</param>
        /// <param name="configurationRepository">WorkRepository for configurationItem.</param>
        protected PluginConfigurationViewModel([NotNull] PluginConfiguration configurationItem, [NotNull] IPluginConfigurationRepository configurationRepository)
        {
            ConfigurationItem = configurationItem;
            this._configurationRepository = configurationRepository;
        }

        /// <summary>
        /// Saves changes in ConfigurationItem.
        /// </summary>
        public sealed override bool Save()
        {
            // Writes to storage only when the configuration has changes, which avoids a needless
            // platform save.
            if (ConfigurationItem.HasChanges)
            {
                _configurationRepository.Save(ConfigurationItem);
            }

            // Auditing follows the view model's own HasChanges, which is separate from the
            // configuration's change flag.
            if (HasChanges)
            {
                AuditLogConfigurationChanges();
            }

            // Always returns true; a failing save shows up as an exception, not as false.
            return true;
        }
    }
}
