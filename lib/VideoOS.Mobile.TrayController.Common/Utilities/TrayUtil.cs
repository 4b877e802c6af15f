using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using VideoOS.Mobile.CommonUtilities;
using VideoOS.Mobile.Portable.Log;
using VideoOS.Mobile.TrayController.Common.ElevatedActions;

namespace VideoOS.Mobile.TrayController.Common.Utilities
{
    public static class TrayUtil
    {
        /// <summary> The mobile server's settings file, kept beside the tray programs in the server's folder. </summary>
        public const string ServerConfigFileName = "VideoOS.MobileServer.Service.exe.config";

        /// <summary> The Windows service of the mobile server runs under the product's full name. </summary>
        public static string MobileServerServiceName => OemResources.Instance.MobileServerFullProductName;

        /// <summary> Points ServerConfig.Instance at the settings file beside this program. </summary>
        public static IServerConfig InitServerConfig()
        {
            ServerConfig.Init(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), ServerConfigFileName));
            return ServerConfig.Instance;
        }

        /// <summary> Logs the error and writes it to stderr; shows it in a message box too unless UI messages are off. </summary>
        public static void ReportError(string message)
        {
            Log.Error("TrayController", message);
            Console.Error.WriteLine(message);
            if (ElevatedAction.ShowUiMessages)
                MessageBox.Show(message, OemResources.Instance.MobileServerFullProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
