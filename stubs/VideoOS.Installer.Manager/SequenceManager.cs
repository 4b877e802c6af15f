// Stand-in for the installer framework's VideoOS.Installer.Manager: the packages the installer has installed in this run.
using System.Collections.Generic;
using VideoOS.Installer.Configuration;

namespace VideoOS.Installer.Manager
{
    public class SequenceManager
    {
        public List<PackageRefType> InstalledPackages { get; set; }
    }
}
