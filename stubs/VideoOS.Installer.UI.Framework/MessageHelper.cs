// Stand-in for the installer framework's VideoOS.Installer.UI.Framework: the installer's message box. Every message
// goes to the installer log; in quiet mode (global value QUIET-MODE) none is shown and the first button is the answer.
using System.Diagnostics;
using System.Windows.Forms;
using VideoOS.Installer.Common;
using VideoOS.Installer.Logging;

namespace VideoOS.Installer.UI.Framework
{
    public enum InstallerMessageBoxIcon
    {
        Information,
        Question,
        Warning,
        Error
    }

    public enum InstallerMessageBoxButtons
    {
        OK,
        YesNo
    }

    public static class MessageHelper
    {
        public static DialogResult ShowInstallerMessageBox(string caption, string message, InstallerMessageBoxIcon icon)
            => ShowInstallerMessageBox(caption, message, icon, InstallerMessageBoxButtons.OK);

        public static DialogResult ShowInstallerMessageBox(string caption, string message, InstallerMessageBoxIcon icon, InstallerMessageBoxButtons buttons)
        {
            LogManager.Write(caption + ": " + message, icon == InstallerMessageBoxIcon.Error ? TraceEventType.Error
                : icon == InstallerMessageBoxIcon.Warning ? TraceEventType.Warning : TraceEventType.Information);
            if (GlobalData.GetValueAsBoolean("QUIET-MODE"))
            {
                return buttons == InstallerMessageBoxButtons.YesNo ? DialogResult.Yes : DialogResult.OK;
            }
            return MessageBox.Show(message, caption,
                buttons == InstallerMessageBoxButtons.YesNo ? MessageBoxButtons.YesNo : MessageBoxButtons.OK,
                icon == InstallerMessageBoxIcon.Error ? MessageBoxIcon.Error
                : icon == InstallerMessageBoxIcon.Warning ? MessageBoxIcon.Warning
                : icon == InstallerMessageBoxIcon.Question ? MessageBoxIcon.Question : MessageBoxIcon.Information);
        }
    }
}
