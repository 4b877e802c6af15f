/*
 * Binds the shared configuration-repository base to this plugin's id, configuration kind and a
 * bundle id. It supplies the concrete configuration type through two factories: one for a new,
 * empty configuration and one that wraps an existing platform Item.
 */
using System;

using VideoOS.Plugins.Common;
using VideoOS.Plugins.Common.MC;
using VideoOS.Plugins.Common.Settings;
using VideoOS.Platform;
using VideoOS.Plugins.StickyNotes.Common;
using VideoOS.Plugins.StickyNotes.Common.Configuration;

namespace VideoOS.Plugins.StickyNotes.MC.Configuration
{
    public sealed class StickyNotesConfigurationRepository : PluginConfigurationRepository
    {
        public StickyNotesConfigurationRepository(Guid bundleId) : base(StickyNotesPlugin.PluginId, bundleId, StickyNotesPlugin.StickyNotesConfigurationKind)
        {
        }

        protected override VideoOS.Plugins.Common.Settings.PluginConfiguration CreatePluginConfiguration()
        {
            return new StickyNotesConfiguration(StickyNotesPlugin.PluginId, BundleId, StickyNotesPlugin.StickyNotesConfigurationKind);
        }

        protected override PluginConfiguration CreatePluginConfiguration(Item item)
        {
            return new StickyNotesConfiguration(item);
        }
    }
}
