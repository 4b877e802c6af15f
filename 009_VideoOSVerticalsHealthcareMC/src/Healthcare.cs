/*
 * Describes the healthcare vertical to the management client: a fixed id, full and short names, an
 * icon, its single bundle and a licence-type label. The constructor takes both names from the OEM
 * resources controller. It creates the one hospital assist bundle with the same logger provider
 * and controller, then loads the icon from an embedded resource. Finally it formats the licence
 * label from a localized pattern.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using VideoOS.Plugins.Common.AuditLog;
using VideoOS.UI.Common.WPF.Annotations;
using VideoOS.Verticals.Common.MC;
using VideoOS.Verticals.Healthcare.MC.Bundles.HospitalAssist;
using VideoOS.Verticals.Healthcare.MC.OEM;
using VideoOS.Verticals.Healthcare.MC.Resources;

namespace VideoOS.Verticals.Healthcare.MC
{
    internal sealed class Healthcare : IVerticalAdmin
    {
        internal static Guid HealthcareId => new Guid("e08321c8-e252-487f-9059-0a7e1514b1f5");


        /// <summary>
        /// Gets the vertical unique identifier.
        /// </summary>
        public Guid Id => HealthcareId;


        /// <summary>
        /// Gets the vertical name.
        /// </summary>
        public string Name { get; }


        public string NodeName { get; }

        public Image Icon { get; }


        /// <summary>
        /// Gets list of vertical bundle admin objects.
        /// </summary>
        public IEnumerable<IBundleAdmin> Bundles { get; }


        /// <summary>
        /// A string value that will be added on every license management application licensing display.
        /// </summary>
        public string CustomLicenseType { get; }

        public Healthcare([NotNull] ILoggerProvider loggerProvider, [NotNull] IHealthcareOemResourcesController healthcareOemResourcesController)
        {
            Name = healthcareOemResourcesController.HealthcareApplicationNameFull;
            NodeName = healthcareOemResourcesController.HealthcareApplicationShortName;
            Bundles = new IBundleAdmin[] {
                new HospitalAssist(loggerProvider, healthcareOemResourcesController)
            };
            var asm = Assembly.GetExecutingAssembly();
            var safeName = asm.GetName().Name;
            Icon = Image.FromStream(asm.GetManifestResourceStream(safeName + ".Resources.HealthcareIcon_16x16.png"));
            // The bundle name is the only format argument and fills {0} under the current culture.
            // A pattern containing {1} or higher would throw FormatException.
            CustomLicenseType = string.Format(System.Globalization.CultureInfo.CurrentCulture,  Strings.HospitalAssistDeviceLicensesText, healthcareOemResourcesController.HospitalAssistBundleName);
        }
    }
}
