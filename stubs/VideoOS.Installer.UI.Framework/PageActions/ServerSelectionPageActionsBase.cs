// Stand-in for the installer framework's VideoOS.Installer.UI.Framework.PageActions: the action base of the pages
// where the user selects the server to install or connect to.
namespace VideoOS.Installer.UI.Framework.PageActions
{
    public abstract class ServerSelectionPageActionsBase : PageSetupActionsBase
    {
    }
}
