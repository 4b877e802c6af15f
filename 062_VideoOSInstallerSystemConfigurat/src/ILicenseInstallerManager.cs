/*
 * Runs a license check on given text and type against a wizard, and exposes the license location,
 * license type and a registry entry lookup.
 */
using VideoOS.Installer.Configuration;
using VideoOS.Installer.UI.Framework;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    public interface ILicenseInstallerManager 
    {
        void RunCheckLicense(string text, string type, Wizard wizard);
        LicenseLocationType LicenseLocation { get; }
        string LicenseType { get; }
        string LookupLicenseRegistryEntry();
    }
}
