/*
 * Wizard warning-page subscriber about SQL Server compatibility. BeforeActivate returns true only
 * for a new installation, neither upgrade nor modify, on Windows 8, Server 2012 or older.
 * GetContent builds the headings, text linked to the system-requirements URL, and details.
 * CollectParameters returns null because the page gathers no input.
 */
using System;
using System.Collections.Generic;

using VideoOS.Installer.Common.Utilities;
using VideoOS.Installer.Interfaces.Content;
using VideoOS.Installer.Logging;
using VideoOS.Installer.Manager;
using VideoOS.Installer.ServerConfiguratorPlugin.Properties;
using VideoOS.Vms.Utilities.Oem;
using OemResources = VideoOS.Vms.Utilities.Oem.OemResources;

namespace VideoOS.Installer.ServerConfiguratorPlugin
{
    public class SqlServerCompatibilitySubscriber : IWizardCommonPageSubscription<WarningPageContent>
    {
        /// <summary>
        /// A new Guid is built on each read, but always from the same string, so the value never
        /// changes.
        /// </summary>
        public Guid Id => new Guid("1254A656-26CB-4605-8B4E-4E873AE56DFF");

        public bool BeforeActivate(Dictionary<string, string> parameters)
        {
            // The flag counts only when the value is exactly "true"; a null dictionary, a missing
            // key or "True" reads as no upgrade.
            bool isUpgrade = parameters != null && parameters.ContainsKey("IS_UPGRADE") && parameters["IS_UPGRADE"] == "true";
            bool isModify = InstallerManager.Instance.IsModify;

            if (isUpgrade || isModify)
            {
                return false;
            }

            if (CommonHelper.IsWindows8Or2012OrBelow())
            {
                LogManager.Write("New installation on Windows 2012 or Windows 8 detected where SQL Server 2019 is not supported");
                return true;
            }

            return false;
        }

        public Dictionary<string, string> CollectParameters(WarningPageContent content)
        {
            return null;
        }

        public WarningPageContent GetContent()
        {
            // new Uri throws if the OEM URL is relative or malformed, so an invalid URL fails
            // here.
            Uri requirement = new Uri(OemResources.Instance.App.SystemRequirementsUrl);
            ContentLinkText warning = new ContentLinkText(Resources.WarningPageBodyDetails, new[] { requirement });
            ContentLinkText details = new ContentLinkText(Resources.WarningPageBodySubsection);

            return new WarningPageContent(Resources.WarningPageHeadingDetails, warning,
                Resources.WarningPageHeadingSubsection, details, expirationKey: (int)WarningPageExpirationKey.SQLServerCompatibilityWarning);
        }
    }
}
