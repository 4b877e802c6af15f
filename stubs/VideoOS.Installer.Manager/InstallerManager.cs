// Stand-in for the installer framework's VideoOS.Installer.Manager: the running installer as plug-ins see it.
// Parameters is the same store as GlobalData; the host sets the run's kind (IsModify, IsUninstall), the earlier
// installation (OldInstallInfo), the installer configuration and the licence provider plug-in.
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using VideoOS.Installer.Common;
using VideoOS.Installer.Configuration;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Logging;
using VideoOS.Installer.UI.Framework;
using VideoOS.Licensing;

namespace VideoOS.Installer.Manager
{
    public class InstallerManager
    {
        public static InstallerManager Instance { get; } = new InstallerManager();

        public Dictionary<string, string> Parameters => GlobalData.Parameters;

        public bool IsModify { get; set; }

        public bool IsUninstall { get; set; }

        public InstallInfo OldInstallInfo { get; set; }

        public InstallerConfig InstallerConfig { get; set; } = new InstallerConfig();

        public SequenceManager SequenceManager { get; } = new SequenceManager();

        /// <summary>The licence-provider plug-in the installer configuration names.</summary>
        public LicenseProviderBase LicenseProvider { get; set; }

        public long GetFreeSpaceBytes(string path)
        {
            return new DriveInfo(Path.GetPathRoot(Path.GetFullPath(path))).AvailableFreeSpace;
        }

        /// <summary>
        /// Puts the finish page's application of the flow track into Parameters ("Run Application",
        /// "Run Application Title") and returns the id of the package it needs, or null.
        /// </summary>
        public string SetupFinishParams()
        {
            var runApp = InstallerConfig.InstallerSettings.FlowSettings20?.AdvancePageSettings?.FlowTrecks
                .Select(t => t.FinishSetup?.RunApp).FirstOrDefault(r => r != null && !string.IsNullOrEmpty(r.AppExec));
            if (runApp == null)
            {
                return null;
            }
            GlobalData.SetValue("Run Application", runApp.AppExec, "InstallerManager.SetupFinishParams()");
            GlobalData.SetValue("Run Application Title", runApp.Title ?? Path.GetFileNameWithoutExtension(runApp.AppExec), "InstallerManager.SetupFinishParams()");
            return runApp.DependentPackage?.ID;
        }

        /// <summary>Checks the licence with the licence provider; anything but success raises LicenseCheckException.</summary>
        public void RunCheckLicense(string text, string type, Wizard wizard)
        {
            if (LicenseProvider == null)
            {
                throw new LicenseCheckException(type, "No licence provider is configured.");
            }
            LicenseStatus status = LicenseProvider.CheckLicenseAndGetDisplayName(text ?? string.Empty, type, out string displayName, out _);
            LogManager.Write("Licence check: " + status, status == LicenseStatus.Success ? TraceEventType.Information : TraceEventType.Error);
            if (status != LicenseStatus.Success)
            {
                throw new LicenseCheckException(type, status.ToString());
            }
            if (!string.IsNullOrEmpty(displayName))
            {
                GlobalData.SetValue("LICENSE-DISPLAYNAME", displayName, "InstallerManager.RunCheckLicense()");
            }
        }
    }
}
