/*
 * Contract that returns the plugin configurations stored for a given plugin id and configuration
 * kind.
 */
using System;
using System.Collections.Generic;
using VideoOS.Plugins.Common.Settings;

namespace VideoOS.Plugins.StickyNotes.SC.Infrastructure.Interfaces
{
    public interface IStickyNotesConfigurationProvider
    {
        IEnumerable<PluginConfiguration> GetPluginConfiguration(Guid pluginId, Guid configurationKind);
    }
}
