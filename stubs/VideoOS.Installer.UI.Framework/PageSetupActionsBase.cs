// Stand-in for the installer framework's VideoOS.Installer.UI.Framework: actions the installer runs for the page
// named PageName before it is shown (BeforeActivatePage returning false skips the page) and when the user leaves
// it with Next (BeforeLeavePage returning false keeps it).
using System.Collections.Generic;

namespace VideoOS.Installer.UI.Framework
{
    public abstract class PageSetupActionsBase
    {
        public abstract string PageName { get; }

        public virtual bool BeforeActivatePage(Dictionary<string, string> parameters) => true;

        public virtual bool BeforeLeavePage(Dictionary<string, string> parameters) => true;
    }
}
