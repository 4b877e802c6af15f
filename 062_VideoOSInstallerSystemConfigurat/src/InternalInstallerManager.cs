using System.Collections.Generic;
using VideoOS.Installer.Configuration;
using VideoOS.Installer.Manager;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// The running installer as the finish pages' view models see it: its parameters and the
    /// packages its configuration names.
    /// </summary>
    public class InternalInstallerManager : IInstallerManager
    {
        public Dictionary<string, string> Parameters => InstallerManager.Instance.Parameters;

        public IEnumerable<InstallerPackageType> InstallerPackages => InstallerManager.Instance.InstallerConfig.InstallerPackages;
    }
}
