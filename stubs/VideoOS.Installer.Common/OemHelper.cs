// Stand-in for the installer framework's VideoOS.Installer.Common: the OEM names of the product being installed.
namespace VideoOS.Installer.Common
{
    public class OemHelper
    {
        public string CompanyName { get; set; } = "VideoOS";
    }
}
