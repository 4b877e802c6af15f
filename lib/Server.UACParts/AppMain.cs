using System;
using System.Globalization;
using System.ServiceProcess;
using System.Windows.Forms;
using VideoOS.Common.Integration;

namespace Server.UACParts
{
    /// <summary>
    /// The elevated helper that the management server's tray (066) starts as "Server.UACParts.exe &lt;COMMAND&gt;":
    /// START and STOP control the management server's Windows service. The other commands the tray sends open the
    /// server's licence, encryption, restore, recovery-password and failover dialogs, which this build does not hold.
    /// </summary>
    public static class AppMain
    {
        [STAThread]
        public static int Main(string[] args)
        {
            string command = args.Length > 0 ? args[0].ToUpperInvariant() : string.Empty;
            switch (command)
            {
                case "START":
                    return ControlService(controller => controller.Start(), "The {0} service could not be started: {1}");
                case "STOP":
                    return ControlService(controller => controller.Stop(), "The {0} service could not be stopped: {1}");
                default:
                    ShowMessageBox(string.Format(CultureInfo.CurrentCulture, "The command \"{0}\" is not available in this build.", command), MessageBoxIcon.Information);
                    return 2;
            }
        }

        private static int ControlService(Action<ServiceController> action, string failureFormat)
        {
            string serviceName = OemResources.Instance.Server.ServiceName;
            try
            {
                using (var controller = new ServiceController(serviceName))
                    action(controller);
                return 0;
            }
            catch (Exception ex)
            {
                // ServiceController wraps the Win32 reason in the inner exception.
                string reason = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                ShowMessageBox(string.Format(CultureInfo.CurrentCulture, failureFormat, serviceName, reason), MessageBoxIcon.Error);
                return 1;
            }
        }

        private static void ShowMessageBox(string text, MessageBoxIcon icon) =>
            MessageBox.Show(text, OemResources.Instance.Server.StartMenuShortcutTrayControllerDisplayName, MessageBoxButtons.OK, icon);
    }
}
