// Stand-in for the installer framework's VideoOS.Installer.Interfaces: the base of licence-provider plug-ins; the
// installer hands the licence the user entered to CheckLicense. The check itself is the plug-in's.
using VideoOS.Licensing;

namespace VideoOS.Installer.Interfaces
{
    public abstract class LicenseProviderBase
    {
        public abstract LicenseStatus CheckLicense(string license, string licenseType, string productKey);

        public abstract LicenseStatus CheckLicenseAndGetDisplayName(string license, string licenseType, out string displayName, out string productKey);
    }
}
