// Stand-in for the installer framework's VideoOS.Installer.Common: the package option that a hardware
// manufacturer's (pre-installing) run hands to an uninstall, and its value that keeps the product's data.
namespace VideoOS.Installer.Common
{
    public static class HardwareConstants
    {
        public const string CustomOption = "CUSTOMOPTION";

        public const string KeepDataFlag = "KEEPDATA";
    }
}
