/*
 * Stores sticky notes configuration for one bundle under the plugin's fixed id and kind. It tells
 * the base repository which configuration type to build.
 */
using VideoOS.Platform;
using VideoOS.Plugins.Common.MC;
using VideoOS.Plugins.Common.Settings;
using VideoOS.Plugins.StickyNotes.Common.Core;
using VideoOS.Plugins.StickyNotes.Common.Domain;
using System;

namespace VideoOS.Plugins.StickyNotes.MC.Infrastructure
{
    public sealed class StickyNotesConfigurationRepository : PluginConfigurationRepository
    {
        #region Constructors

        public StickyNotesConfigurationRepository(Guid bundleId) : base(StickyNotesPlugin.PluginId, bundleId, StickyNotesPlugin.StickyNotesConfigurationKind)
        {
        }

        #endregion

        #region Overrides of ConfigurationRepository

        /// <summary>
        /// This overload builds a configuration from the plugin id, this repository's bundle id and
        /// the kind. The Item overload below builds one from a stored item instead.
        /// </summary>
        protected override PluginConfiguration CreatePluginConfiguration()
        {
            return new StickyNotesConfiguration(StickyNotesPlugin.PluginId, BundleId, StickyNotesPlugin.StickyNotesConfigurationKind);
        }

        protected override PluginConfiguration CreatePluginConfiguration(Item item)
        {
            return new StickyNotesConfiguration(item);
        }
        #endregion
    }
}
