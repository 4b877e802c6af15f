/*
 * Looks up a license string, checks one, and reports free-license support.
 */
namespace VideoOS.Installer.SystemConfigurationPlugin
{

    public interface ILicenseHelper 
    {
        string LookupLicense();
        bool CheckLicense(string license);
        bool SupportFreeLicense();
    }
}
