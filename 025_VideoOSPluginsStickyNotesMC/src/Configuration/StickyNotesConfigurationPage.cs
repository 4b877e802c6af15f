/*
 * Management Client configuration page for the sticky-notes plugin. The base class drives it
 * through three factory overrides: a repository tied to this bundle, a view model over the loaded
 * configuration item with an audit logger, and the user control that displays it.
 */
using System;
using System.Drawing;
using System.Windows.Controls;

using VideoOS.Plugins.Common.AuditLog;
using VideoOS.Plugins.Common.MC;
using VideoOS.Plugins.Common.MC.Configuration;
using VideoOS.Plugins.StickyNotes.Common;
using VideoOS.Plugins.StickyNotes.Common.Resources;

namespace VideoOS.Plugins.StickyNotes.MC.Configuration
{
    public sealed class StickyNotesConfigurationPage : PluginConfigurationPage
    {
        public override string Title => CommonStrings.StickyNotesPluginName;

        public override System.Drawing.Image Icon { get; }

        public StickyNotesConfigurationPage(Guid bundleId, System.Drawing.Image icon, ILoggerProvider loggerProvider) : base(StickyNotesPlugin.PluginId, bundleId, StickyNotesPlugin.StickyNotesConfigurationKind, loggerProvider)
        {
            Icon = icon;
        }

        protected override ConfigurationPageViewModel CreateViewModel()
        {
            // The cast expects a StickyNotesConfiguration, the type
            // StickyNotesConfigurationRepository creates.
            return new StickyNotesConfigurationViewModel((Common.Configuration.StickyNotesConfiguration)ConfigurationItem, ConfigurationRepository, new Common.AuditLog.StickyNotesAuditLogger(_loggerProvider));
        }

        protected override UserControl CreateControl()
        {
            return new StickyNotesConfigurationControl();
        }

        protected override IPluginConfigurationRepository CreatePluginConfigurationRepository(Guid pluginId, Guid configurationKind)
        {
            // The arguments are not used; the repository takes the plugin id and configuration
            // kind from StickyNotesPlugin itself.
            return new StickyNotesConfigurationRepository(BundleId);
        }
    }
}
