// Stand-in for the installer framework's VideoOS.Installer.UI.Framework: the base of service-account pages; the
// plug-in's page puts its own controls on WizardPage and stores the account in the installer data.
namespace VideoOS.Installer.UI.Framework
{
    public class WizardPageServiceAccount : WizardPageBase
    {
    }
}
