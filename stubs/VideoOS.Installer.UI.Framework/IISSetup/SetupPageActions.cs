// Stand-in for the installer framework's VideoOS.Installer.UI.Framework.IISSetup: the action bases of the installer's
// own database and service-account pages; plug-ins derive from them to add their checks.
namespace VideoOS.Installer.UI.Framework.IISSetup
{
    public abstract class DbInstallPageActions : PageSetupActionsBase
    {
        public override string PageName => "DbInstallPage";
    }

    public abstract class DbExistingPageActions : PageSetupActionsBase
    {
        public override string PageName => "DbExistingPage";
    }

    public abstract class ServiceAccountPageActions : PageSetupActionsBase
    {
        public override string PageName => "ServiceAccountPage";
    }
}
