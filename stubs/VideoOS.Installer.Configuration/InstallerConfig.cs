// Stand-in for the installer framework's VideoOS.Installer.Configuration: the installer's own configuration
// (flow tracks and the application each one starts when it finishes, the licence provider, the packages).
using System.Collections.Generic;

namespace VideoOS.Installer.Configuration
{
    public class InstallerConfig
    {
        public InstallerSettingsType InstallerSettings { get; set; } = new InstallerSettingsType();

        public LicenseProviderType LicenseProvider { get; set; } = new LicenseProviderType();

        public List<InstallerPackageType> InstallerPackages { get; set; } = new List<InstallerPackageType>();
    }

    public class InstallerSettingsType
    {
        public FlowSettings20Type FlowSettings20 { get; set; }
    }

    public class FlowSettings20Type
    {
        public AdvancePageSettingsType AdvancePageSettings { get; set; }
    }

    public class AdvancePageSettingsType
    {
        public List<TreckType> FlowTrecks { get; set; } = new List<TreckType>();
    }

    public class TreckType
    {
        public string Id { get; set; }

        public FinishSetupType FinishSetup { get; set; } = new FinishSetupType();
    }

    public class FinishSetupType
    {
        public RunAppType RunApp { get; set; }
    }

    public class RunAppType
    {
        public string AppExec { get; set; }

        public string Title { get; set; }

        public PackageRefType DependentPackage { get; set; }
    }

    public enum LicenseProviderTypes
    {
        LicenseFile,
        LicenseKey,
        LicenseService
    }

    public class LicenseProviderType
    {
        public LicenseProviderTypes Type { get; set; }
    }

    public class InstallerPackageType
    {
        public string ID { get; set; }

        public string Name { get; set; }
    }

    /// <summary>Where the licence the user gives is read from.</summary>
    public enum LicenseLocationType
    {
        File,
        Registry,
        Online
    }
}
