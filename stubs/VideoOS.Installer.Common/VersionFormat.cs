// Stand-in for the installer framework's VideoOS.Installer.Common.VersionFormat: the product name with its version, as
// the installer shows it. Both come from the installer's global data (PRODUCT-NAME, PRODUCT-VERSION), set by the host.
namespace VideoOS.Installer.Common
{
    public static class VersionFormat
    {
        public static string GenerateProductNameWithVersion()
        {
            GlobalData.TryGetValue("PRODUCT-NAME", out string name);
            GlobalData.TryGetValue("PRODUCT-VERSION", out string version);
            return string.IsNullOrEmpty(version) ? name ?? string.Empty : (name + " " + version).Trim();
        }
    }
}
