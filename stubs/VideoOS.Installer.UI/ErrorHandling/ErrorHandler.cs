// Stand-in for the installer framework's VideoOS.Installer.UI.ErrorHandling: shows the error kept in ErrorInfo
// through the installer's message box (logged; not shown in quiet mode).
using VideoOS.Installer.UI.Framework;

namespace VideoOS.Installer.UI.ErrorHandling
{
    public static class ErrorHandler
    {
        public static void ShowError()
        {
            string text = ErrorInfo.Message;
            if (!string.IsNullOrEmpty(ErrorInfo.Details))
            {
                text += System.Environment.NewLine + ErrorInfo.Details;
            }
            MessageHelper.ShowInstallerMessageBox(ErrorInfo.Caption, text, InstallerMessageBoxIcon.Error);
        }
    }
}
