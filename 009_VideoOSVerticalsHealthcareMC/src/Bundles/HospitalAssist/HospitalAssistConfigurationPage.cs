/*
 * Supplies the configuration page for a bundle, with its title and icon taken from that bundle.
 * The two factory overrides pair a plain WPF control with a view model. That view model receives
 * the bundle, a camera entry provider, an audit logger, the OEM resources controller and the
 * license manager.
 */
using System;
using System.Drawing;
using System.Windows.Controls;
using VideoOS.Plugins.Common;
using VideoOS.Plugins.Common.AuditLog;
using VideoOS.Plugins.Common.MC.Configuration;
using VideoOS.Plugins.Common.MC.License;
using VideoOS.Plugins.Common.OEM;
using VideoOS.UI.Common.WPF.Annotations;
using VideoOS.Verticals.Common.MC;
using VideoOS.Verticals.Healthcare.MC.AuditLog;
using VideoOS.Verticals.Healthcare.MC.Bundles.HospitalAssist.ViewModels;
using VideoOS.Verticals.Healthcare.MC.Bundles.HospitalAssist.Views;

namespace VideoOS.Verticals.Healthcare.MC.Bundles.HospitalAssist
{
    internal sealed class HospitalAssistConfigurationPage : ConfigurationPage
    {
        private readonly IBundleAdmin _bundle;
        private readonly ILicensedDevicesManager _licensedDevicesManager;
        private readonly IOemResourcesController _healthcareOemResourcesController;

        /// <summary>
        /// Title and Icon are read from the bundle on each access rather than copied, so they
        /// always match its current Name and Icon.
        /// </summary>
        public override String Title => _bundle.Name;
        public override System.Drawing.Image Icon => _bundle.Icon;

        internal HospitalAssistConfigurationPage(
            [NotNull] IBundleAdmin bundle,
            [NotNull] ILoggerProvider loggerProvider,
            [NotNull] ILicensedDevicesManager licensedDevicesManager,
            [NotNull] IOemResourcesController healthcareOemResourcesController)
            : base(loggerProvider)
        {
            _bundle = bundle;
            _licensedDevicesManager = licensedDevicesManager;
            _healthcareOemResourcesController = healthcareOemResourcesController;
        }

        protected override ConfigurationPageViewModel CreateViewModel()
        {
            // _loggerProvider is not declared in this class; the constructor only hands
            // loggerProvider to the base. Each call builds a fresh audit logger and camera entry
            // provider.
            var auditLogger = new HealthcareAuditLogger(_loggerProvider);

            return new HospitalAssistConfigurationViewModel(
                _bundle,
                new CamerasEntryProvider(),
                auditLogger,
                _healthcareOemResourcesController,
                _licensedDevicesManager);
        }

        protected override UserControl CreateControl()
        {
            return new HospitalAssistConfigurationControl();
        }
    }
}
