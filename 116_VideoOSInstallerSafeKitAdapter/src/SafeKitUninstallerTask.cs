/*
 * Uninstalls the failover component through the inherited MSI uninstall task, and DoRun only logs
 * a start message first. Uninstall copies the caller's parameters. In hardware-manufacturer mode
 * it also adds the custom option with the keep-data flag.
 */
using System.Collections.Generic;
using System.Linq;
using VideoOS.Installer.Common;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Logging;
using VideoOS.Installer.MSI;

namespace VideoOS.Installer.SafeKitAdapter
{
    public class SafeKitUninstallerTask: MSIUninstallerTask, IInstallationAdapter
    {
        public bool CheckPrequisite(string fileName, List<IPackageParameter> installParameters)
        {
            return false;
        }

        public void Finalize(List<IPackageParameter> installParameters)
        {
        }

        public void Initialize(List<IPackageParameter> installParameters)
        {
        }

        public void Install(string fileName, List<IPackageParameter> installParameters)
        {
        }

        public void Uninstall(string fileName, List<IPackageParameter> installParameters)
        {
            bool isHardwareManufacturerMode = GlobalData.GetValueAsBoolean("HARDWARE-MANUFACTURER-MODE");

            // A null list leaves any earlier _parameters unchanged. Otherwise a fresh copy is
            // made, so the Add below never alters the caller's list.
            if (installParameters != null)
                _parameters = new List<IPackageParameter>(installParameters);
            
            // The option is added only when no parameter already has that name, so a value
            // supplied by the caller is kept as it is.
            if (isHardwareManufacturerMode && _parameters != null && _parameters.All(parameter => parameter.Name != HardwareConstants.CustomOption))
            {
                _parameters?.Add(new PackageParameter(HardwareConstants.CustomOption, HardwareConstants.KeepDataFlag));
            }
        }

        protected override void DoRun()
        {
            LogManager.Write("SafeKitUninstallerTask::DoRun(): Configuration task un-installation started");
            base.DoRun();
        }
    }
}
