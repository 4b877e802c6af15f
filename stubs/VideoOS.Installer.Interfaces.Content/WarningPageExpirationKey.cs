// Stand-in for the installer framework's VideoOS.Installer.Interfaces.Content: the kinds of warning a warning page
// can carry (WarningPageContent.ExpirationKey), so that the installer can tell one kind of warning from another.
namespace VideoOS.Installer.Interfaces.Content
{
    public enum WarningPageExpirationKey
    {
        None = 0,
        SQLServerCompatibilityWarning = 1
    }
}
