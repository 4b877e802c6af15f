/*
 * Describes one bundle to the management client: its fixed id, permission node id, display name,
 * icon and the plugin admins it groups. The constructor builds blurring, sticky-notes and
 * fall-detection admins, each keyed by the bundle id. It also loads the icon from an embedded
 * resource and takes the display name from the OEM resources controller. CreateConfigurationPage
 * passes the stored logger provider and OEM controller, plus the caller's license manager, to a
 * new page on each call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using VideoOS.Plugins.Blurring.MC.Application;
using VideoOS.Plugins.Blurring.MC.Infrastructure;
using VideoOS.Plugins.Common.AuditLog;
using VideoOS.Plugins.Common.MC;
using VideoOS.Plugins.Common.MC.Configuration;
using VideoOS.Plugins.Common.MC.License;
using VideoOS.Plugins.StickyNotes.MC.Application;
using VideoOS.Plugins.StickyNotes.MC.Infrastructure;
using VideoOS.UI.Common.WPF.Annotations;
using VideoOS.Verticals.Common.MC;
using VideoOS.Verticals.Healthcare.MC.Bundles.FallDetection;
using VideoOS.Verticals.Healthcare.MC.OEM;

namespace VideoOS.Verticals.Healthcare.MC.Bundles.HospitalAssist
{
    internal sealed class HospitalAssist : IBundleAdmin
    {
        private readonly ILoggerProvider _loggerProvider;
        private readonly IHealthcareOemResourcesController _healthcareOemResourcesController;

        /// <summary>
        /// Each read builds a new Guid from the same literal, so the value is identical across
        /// calls and instances.
        /// </summary>
        internal static Guid HospitalAssistId => new Guid("bdb424a4-ff74-4516-8690-626974d79449");
        internal static Guid HospitalAssistPermissionId => new Guid("23fb6287-fde9-4543-9bbf-d5f3824427db");

        /// <summary>
        /// Gets the bundle unique identifier.
        /// </summary>
        public Guid Id => HospitalAssistId;

        /// <summary>
        /// Gets the node unique identifier for the bundle within the vertical permission tree.
        /// </summary>
        public static Guid PermissionItemNodeId => HospitalAssistPermissionId;

        /// <summary>
        /// Gets the bundle name.
        /// </summary>
        public string Name { get; }

        public Image Icon { get; }

        /// <summary>
        /// Gets the list of plugin admin objects assigned to this bundle.
        /// </summary>
        public IEnumerable<IPluginAdmin> Plugins { get; }

        public HospitalAssist([NotNull] ILoggerProvider loggerProvider, [NotNull] IHealthcareOemResourcesController healthcareOemResourcesController)
        {
            // Every plugin admin and configuration repository receives the bundle id, which ties
            // their settings to this bundle.
            Plugins = new IPluginAdmin[]
            {
                new BlurringAdmin(HospitalAssistId, new BlurringConfigurationRepository(HospitalAssistId)),
                new StickyNotesAdmin(HospitalAssistId, new StickyNotesConfigurationRepository(HospitalAssistId)),
                new Bundles.FallDetection.FallDetectionAdmin(HospitalAssistId)
            };
            var asm = Assembly.GetExecutingAssembly();
            var safeName = asm.GetName().Name;
            // The resource name is the assembly's simple name followed by the resource path. If no
            // resource with that name is embedded, GetManifestResourceStream returns null and
            // Image.FromStream throws, so construction fails.
            Icon = Image.FromStream(asm.GetManifestResourceStream(safeName + ".Resources.HospitalAssist_16x16.png"));

            _loggerProvider = loggerProvider;
            _healthcareOemResourcesController = healthcareOemResourcesController;
            Name = _healthcareOemResourcesController.HospitalAssistBundleName;
        }

        public IConfigurationPage CreateConfigurationPage(ILicensedDevicesManager licenseDeviceManager)
        {
            return new HospitalAssistConfigurationPage(this, _loggerProvider, licenseDeviceManager, _healthcareOemResourcesController);
        }
    }
}
