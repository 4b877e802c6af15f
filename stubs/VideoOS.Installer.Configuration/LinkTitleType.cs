// Stand-in for the installer framework's VideoOS.Installer.Configuration.LinkTitleType: how a finish-page link is
// titled in the installer configuration ("Getting Started Title"); None means the page's own text is used.
namespace VideoOS.Installer.Configuration
{
    public enum LinkTitleType
    {
        None,
        Custom,
    }
}
