// Stand-in for the installer framework's VideoOS.Installer.Manager.InstallationComponentHelper: the names of the
// components this run installed, for the finish page's summary. The packages are the SequenceManager's installed
// packages, named as the installer configuration names them (their id where it names none).
using System.Collections.Generic;
using System.Linq;

namespace VideoOS.Installer.Manager
{
    public static class InstallationComponentHelper
    {
        public static IEnumerable<string> GetInstalledComponentsOnInstall()
        {
            var manager = InstallerManager.Instance;
            return (manager.SequenceManager.InstalledPackages ?? Enumerable.Empty<Configuration.PackageRefType>())
                .Select(p => manager.InstallerConfig.InstallerPackages.FirstOrDefault(c => c.ID == p.ID)?.Name ?? p.ID)
                .ToList();
        }

        public static IEnumerable<string> GetInstalledComponentsOnModify()
        {
            return GetInstalledComponentsOnInstall();
        }
    }
}
