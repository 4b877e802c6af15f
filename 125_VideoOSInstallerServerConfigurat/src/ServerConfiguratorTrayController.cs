using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Diagnostics;
using System.Threading;
using System.Security.AccessControl;

using VideoOS.Installer.Logging;

namespace VideoOS.Installer.ServerConfiguratorPlugin
{
    /// <summary>
    /// Server Configurator pre-built class to handle actions related to starting and stopping the ServerTrayController
    /// </summary>
    public static class ServerConfiguratorTrayController
    {
        /// <summary>
        /// Throws ServerConfiguratorFailedException when the executable is absent instead of
        /// failing silently, so the caller can stop the configuration.
        /// </summary>
        internal static void StartServerServiceTrayController(Dictionary<ServerParameters, string> serverParameters)
        {
            LogManager.Write("StartServerServiceTrayController: Starting...");
            string filePath = Path.Combine(serverParameters[ServerParameters.DestinationDir], "VideoOS.Server.Service.TrayController.exe");
            if (File.Exists(filePath))
            {
                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "StartServerServiceTrayController: Starting ServerServiceTrayController at {0}", filePath));
                // Quotes the path so a destination directory containing spaces, such as one under
                // Program Files, is passed to the shell as a single file name.
                filePath = @"""" + filePath + @"""";
                ProcessStartInfo startServiceTrayController = new ProcessStartInfo(filePath) { UseShellExecute = true };

                Process.Start(startServiceTrayController);
                LogManager.Write("StartServerServiceTrayController: ServerServiceTrayController started!");
            }
            else
            {
                throw new ServerConfiguratorFailedException(string.Format(CultureInfo.InvariantCulture, "Starting ServerServiceTrayController failed because it cannot be found at {0}", filePath));
            }
        }

        /// <summary>
        /// Never throws. Both attempts log their failure and return, so uninstall goes on even when
        /// no tray controller is running.
        /// </summary>
        internal static void StopServerServiceTrayController()
        {
            // The tray controller listens on a named global event. Creating the event tells whether it
            // already exists; if it does, signaling it asks the tray controller to shut down.

            try
            {
                LogManager.Write("StopServerServiceTrayController: Starting...");
                bool exists;
                using (EventWaitHandle m = new EventWaitHandle(false, EventResetMode.ManualReset, "Global\\VideoOS.Server.Service.TrayController", out exists))
                {
                    // The flag is true when the event was newly created here, so a false value
                    // means the event was already there and gets signaled.
                    if (!exists)
                    {
                        m.Set();
                        LogManager.Write("StopServerServiceTrayController: Stop ServerServiceTrayController, Done!");
                        return;
                    }
                }
            }
            catch (Exception mutexSetupException)
            {
                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "StopServerServiceTrayController: Stop ServerServiceTrayController failed: {0}", mutexSetupException));
            }

            // Fallback when creating the event failed, for example because of access rights on the
            // existing object. Opening it with Modify rights is enough to call Set. If it does not
            // exist, nothing is signaled and nothing is logged.
            try
            {
                EventWaitHandle eventWaitHandle;
                if (EventWaitHandle.TryOpenExisting("Global\\VideoOS.Server.Service.TrayController", EventWaitHandleRights.Synchronize | EventWaitHandleRights.Modify, out eventWaitHandle))
                {
                    eventWaitHandle.Set();
                    LogManager.Write("StopServerServiceTrayController: Stop ServerServiceTrayController, Done!");
                }
            }
            catch (Exception secondMutexSetupException)
            {
                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "StopServerServiceTrayController: Stop ServerServiceTrayController failed to get handler: {0}", secondMutexSetupException));
            }
        }
    }
}
