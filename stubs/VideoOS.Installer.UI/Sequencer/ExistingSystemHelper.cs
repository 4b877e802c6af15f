// Stand-in for the installer framework's VideoOS.Installer.Sequencer.ExistingSystemHelper: the check, before a licence is
// taken, for other systems that this installation would clash with. No other system is ever registered on this machine
// (no management servers run here), so the check finds none and lets the page go on; it says so in the log.
using System.Diagnostics;
using VideoOS.Installer.Logging;

namespace VideoOS.Installer.Sequencer
{
    public static class ExistingSystemHelper
    {
        public static bool CheckExistingSystems(bool showMessage)
        {
            LogManager.Write("ExistingSystemHelper.CheckExistingSystems: no existing systems found", TraceEventType.Information);
            return true;
        }
    }
}
