/*
 * Fills in the base configuration page for sticky notes: its title, its icon, and the three parts
 * the base class asks for. The view model wraps the current configuration item and repository,
 * with an audit logger made from the page's logger provider. The control is a new configuration
 * view each time.
 */
using System;
using System.Drawing;
using VideoOS.Plugins.Common.AuditLog;
using VideoOS.Plugins.Common.MC;
using VideoOS.Plugins.Common.MC.Configuration;
using VideoOS.Plugins.StickyNotes.Common.Core;
using VideoOS.Plugins.StickyNotes.Common.Domain;
using VideoOS.Plugins.StickyNotes.Common.Infrastructure;
using VideoOS.Plugins.StickyNotes.Common.Resources;
using VideoOS.Plugins.StickyNotes.MC.Infrastructure;
using VideoOS.Plugins.StickyNotes.MC.Presentation.ViewModels;
using VideoOS.Plugins.StickyNotes.MC.Presentation.Views;

namespace VideoOS.Plugins.StickyNotes.MC.Application
{
    public sealed class StickyNotesConfigurationPage : PluginConfigurationPage
    {
        public override string Title { get { return CommonStrings.StickyNotesPluginName; } }

        public override Image Icon { get; }

        public StickyNotesConfigurationPage(Guid bundleId, Image icon, ILoggerProvider loggerProvider) : base(StickyNotesPlugin.PluginId, bundleId, StickyNotesPlugin.StickyNotesConfigurationKind, loggerProvider)
        {
            Icon = icon;
        }

        protected override ConfigurationPageViewModel CreateViewModel()
        {
            // The cast assumes the item is a StickyNotesConfiguration, which is the type
            // StickyNotesConfigurationRepository creates.
            return new StickyNotesConfigurationViewModel((StickyNotesConfiguration)ConfigurationItem, ConfigurationRepository, new StickyNotesAuditLogger(_loggerProvider));
        }

        protected override System.Windows.Controls.UserControl CreateControl()
        {
            return new StickyNotesConfigurationControl();
        }

        protected override IPluginConfigurationRepository CreatePluginConfigurationRepository(Guid pluginId, Guid configurationKind)
        {
            // The id and kind arguments are not passed on, because the repository takes the
            // plugin's fixed id and kind itself and needs only the bundle id.
            return new StickyNotesConfigurationRepository(BundleId);
        }
    }
}
