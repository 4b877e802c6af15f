// Stand-in for the installer framework's VideoOS.Installer.Configuration: what the installer recorded about an
// earlier installation (its parameters and packages); the host fills it for an upgrade.
using System.Collections.Generic;

namespace VideoOS.Installer.Configuration
{
    public class InstallInfo
    {
        public InstallEnvironmentType InstallEnvironment { get; set; } = new InstallEnvironmentType();

        public List<PackageRefType> InstalledPackages { get; set; } = new List<PackageRefType>();
    }

    public class InstallEnvironmentType
    {
        public List<ParameterType> Parameters { get; set; } = new List<ParameterType>();
    }

    public class ParameterType
    {
        public string Key { get; set; }

        public string Value { get; set; }
    }

    public enum ConditionType
    {
        install,
        uninstall,
        keep
    }

    public class PackageRefType
    {
        public string ID { get; set; }

        public ConditionType Condition { get; set; }
    }
}
