/*
 * Connects the healthcare vertical to the platform's plugin definition. GetVertical builds the
 * vertical from the inherited logger provider and a new OEM resources controller, and
 * GenerateUserControl returns the help page. Manufacturer and VersionString test the same
 * condition: a master site server of type "XPCO" while running in the Smart Client.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using VideoOS.Platform;
using VideoOS.Verticals.Common.MC;
using VideoOS.Verticals.Healthcare.MC.AuditLog;
using VideoOS.Verticals.Healthcare.MC.HelpPage;
using VideoOS.Verticals.Healthcare.MC.OEM;

namespace VideoOS.Verticals.Healthcare.MC
{
    public sealed class HealthcareMcPluginDefinition : VerticalPluginDefinition
    {

        /// <summary>
        /// Gets the name of the logger.
        /// </summary>
        protected override string LoggerName => "HealthcareLogger";

        /// <summary>
        /// Gets the vertical admin instance, this instance will be used to initialize the management user interface.
        /// </summary>
        /// <returns></returns>
        protected override IVerticalAdmin GetVertical()
        {
           return new Healthcare(_loggerProvider, new HealthcareOemResourcesController());
        }

        public override UserControl GenerateUserControl()
        {
            return new RootHelpPage();
        }

        public override string Manufacturer
        {
            get
            {
                // The null-conditional chain guards the first read of ServerId. When the condition
                // holds, the OEM manufacturer name is returned; otherwise the result is an empty
                // string.
                if (EnvironmentManager.Instance?.MasterSite?.ServerId != null && EnvironmentManager.Instance.MasterSite.ServerId.ServerType == "XPCO" && EnvironmentManager.Instance.EnvironmentType == EnvironmentType.SmartClient)
                {
                    return new HealthcareOemResourcesController().ManufacturerName;
                }
                return String.Empty;
            }
        }

        public override string VersionString
        {
            get
            {
                // This is the inverse of Manufacturer: under the same condition the version is
                // blank. Otherwise the executing assembly's version is reported in dotted form,
                // for example 1.2.3.4.
                if (EnvironmentManager.Instance?.MasterSite?.ServerId != null && EnvironmentManager.Instance.MasterSite.ServerId.ServerType == "XPCO" && EnvironmentManager.Instance.EnvironmentType == EnvironmentType.SmartClient)
                {
                    return String.Empty;
                }
                Assembly a = Assembly.GetExecutingAssembly();
                return a.GetName().Version.ToString();
            }
        }

    }
}
