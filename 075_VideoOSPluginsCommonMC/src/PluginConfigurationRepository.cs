using VideoOS.Plugins.Common.Settings;
using VideoOS.Plugins.Common.Data;
using VideoOS.Platform;
using System;
using System.Linq;

namespace VideoOS.Plugins.Common.MC
{
    /// <summary>
    /// Provides default implementation to read and save <see cref="PluginConfiguration"/> objects
    /// </summary>
    public abstract class PluginConfigurationRepository : ConfigurationProvider, IPluginConfigurationRepository
    {
        protected readonly Guid PluginId;
        protected readonly Guid BundleId;
        protected readonly Guid ConfigurationKind;

        /// <summary>
        /// Override this method to create an empty <see cref="PluginConfiguration"/> object
        /// </summary>
        /// <returns>empty PluginConfiguration object</returns>
        protected abstract PluginConfiguration CreatePluginConfiguration();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pluginId">Id of a Plugin this object is reading/saving configuration for</param>
        /// <param name="bundleId">
        /// BundleId is an id of a particular PluginAdmin in case a given Plugin has more then one pluginAdmin. 
        /// In case of just one pluginAdmin use the same value as a <paramref name="pluginId"/>
        /// </param>
        /// <param name="configurationKind">GroupId of the item pages. This value is always specified by the platform and we call it configuration "kind"</param>
        protected PluginConfigurationRepository(Guid pluginId, Guid bundleId, Guid configurationKind)
        {
            PluginId = pluginId;
            BundleId = bundleId;
            ConfigurationKind = configurationKind;
        }

        /// <inheritdoc/>
        public PluginConfiguration Get()
        {
            return GetByBundle();
        }

        /// <inheritdoc/>
        public void Save(PluginConfiguration configurationItem)
        {
            // Writes under the PluginId of the configuration passed in, not this repository's
            // PluginId.
            VideoOS.Platform.Configuration.Instance.SaveItemConfiguration(configurationItem.PluginId, configurationItem.Item);
            // Called only after the platform save returns, so a save that throws leaves the
            // configuration marked as changed.
            configurationItem.ItemSaved();
        }

        private PluginConfiguration GetByBundle()
        {
            // Looks for the stored entry whose BundleId matches, so a plugin with several admins
            // keeps one settings entry per bundle; FirstOrDefault quietly takes the first if
            // several match.
            var itemConfiguration = GetPluginConfiguration(PluginId, ConfigurationKind).FirstOrDefault(x => x.BundleId == BundleId);
            if (itemConfiguration == null)
            {
                // No entry exists yet, so a fresh one is built by the subclass, stored, then read
                // back so the caller gets what the platform holds.
                var emptyItemConfiguration = CreatePluginConfiguration();
                var item = CreateItem(emptyItemConfiguration.Item);
                return CreatePluginConfiguration(item);
            }
            return itemConfiguration;
        }

        /// <summary>
        /// Saves the item first and then reads it back by ObjectId; the result is null if the
        /// read-back finds no item with that ObjectId.
        /// </summary>
        private Item CreateItem(Item item)
        {
            VideoOS.Platform.Configuration.Instance.SaveItemConfiguration(PluginId, item);
            return VideoOS.Platform.Configuration.Instance.GetItemConfigurations(PluginId, null, ConfigurationKind).SingleOrDefault(it => it.FQID.ObjectId.Equals(item.FQID.ObjectId));
        }
    }
}
