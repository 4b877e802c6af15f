/*
 * Supplies the blurring page of the configuration UI. The base page is keyed by the blurring
 * plugin id, the caller's bundle id and the blurring configuration kind. Through factory
 * overrides, the base asks this subclass for its view model, control and repository.
 */
using System;
using System.Drawing;
using VideoOS.Platform;
using VideoOS.Plugins.Blurring.MC.Infrastructure;
using VideoOS.Plugins.Blurring.MC.Presentation.ViewModels;
using VideoOS.Plugins.Blurring.MC.Presentation.Views;
using VideoOS.Plugins.Common.AuditLog;
using VideoOS.Plugins.Common.MC;
using VideoOS.Plugins.Common.MC.Configuration;
using VideoOS.UI.Common.WPF.Annotations;
using System.Windows.Controls;
using Image = System.Drawing.Image;

namespace VideoOS.Plugins.Blurring.MC.Application
{
    public sealed class BlurringConfigurationPage : PluginConfigurationPage
    {
        public override string Title => Common.Resources.MCStrings.BlurringConfigurationName;

        public override Image Icon { get; }

        public BlurringConfigurationPage(
            Guid bundleId,
            Image blurringIcon,
            ILoggerProvider loggerProvider)
            : base(Common.Core.Blurring.BlurringId, bundleId, Common.Core.Blurring.BlurringConfigurationKind, loggerProvider)
        {
            Icon = blurringIcon;
        }

        protected override ConfigurationPageViewModel CreateViewModel()
        {
            // The cast throws InvalidCastException if the base's ConfigurationItem is not a
            // BlurringConfiguration.
            return new BlurringConfigurationViewModel(
                (Common.Domain.BlurringConfiguration)ConfigurationItem,
                ConfigurationRepository,
                new Common.Infrastructure.BlurringAuditLogger(_loggerProvider));
        }

        protected override UserControl CreateControl()
        {
            return new BlurringConfigControl();
        }

        protected override IPluginConfigurationRepository CreatePluginConfigurationRepository(Guid pluginId, Guid configurationKind)
        {
            // The pluginId and configurationKind arguments are ignored; the returned repository
            // supplies the fixed blurring ids itself and only takes the bundle id.
            return new BlurringConfigurationRepository(BundleId);
        }
    }
}
