/*
 * Supplies sticky note plugin configuration on top of the Smart Client configuration base class.
 * The override makes the base build StickyNotesConfiguration objects from platform items. The
 * explicit interface member forwards to the base's GetPluginConfiguration, whose results the
 * importance level provider casts to StickyNotesConfiguration.
 */
using System;
using System.Collections.Generic;
using VideoOS.Plugins.Common.Platform;
using VideoOS.Plugins.Common.Settings;
using VideoOS.Plugins.Common.SC.Configuration;
using VideoOS.Plugins.StickyNotes.Common.Domain;
using VideoOS.Plugins.StickyNotes.SC.Infrastructure.Interfaces;

namespace VideoOS.Plugins.StickyNotes.SC.Infrastructure.Providers
{
    class StickyNotesConfigurationProvider : SmartClientConfigurationProvider, IStickyNotesConfigurationProvider
    {
        protected override PluginConfiguration CreatePluginConfiguration(VideoOS.Platform.Item item)
        {
            return new StickyNotesConfiguration(item);
        }

        IEnumerable<PluginConfiguration> IStickyNotesConfigurationProvider.GetPluginConfiguration(Guid pluginId, Guid configurationKind)
        {
            return base.GetPluginConfiguration(pluginId, configurationKind);
        }
    }
}
