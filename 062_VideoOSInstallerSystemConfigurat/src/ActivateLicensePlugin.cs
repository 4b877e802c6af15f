/*
 * Activates the video management system's license online through the management server on
 * localhost and reports progress while it runs. DoOnlineActivation starts an asynchronous
 * activation task with fixed credentials. It then polls the task every half second until it
 * reports success or failure. Either outcome is passed to OnProgressChanged, and a failure is also
 * logged. Any exception along the way is logged and turns into a false result.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using VideoOS.Installer.SystemConfigurationPlugin.Properties;
using VideoOS.Installer.Logging;
using VideoOS.Management.VmoClient;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Plugin to activate the license of the VMS
    /// </summary>
    public class ActivateLicensePlugin : ProgressPlugin
    {
        /// <summary>
        /// These fixed credentials are passed to ActivateLicense on every activation attempt.
        /// </summary>
        internal const string DefaultUserName = "ActivationUser";
        internal const string DefaultPassword = "<PASSWORD>";

        /// <summary>
        /// Construct the plugin
        /// </summary>
        public ActivateLicensePlugin(int serverPort)
            : base(serverPort, 2)
        {
        }

        /// <summary>
        /// Active the license for the System
        /// </summary>
        /// <returns>True if the activation succeeed.</returns>
        public bool DoOnlineActivation()
        {
            try
            {
                using (ServerConnection serverConnection = new ServerConnection("localhost"))
                {
                    serverConnection.ServerPort = ServerPort;
                    using (VmoClient vmoClient = new VmoClient(serverConnection))
                    {
                        // ActivateLicense starts an asynchronous server-side task, and the loop
                        // below polls its Status, calling Refresh between checks.
                        ActivateLicenseTask activateLicenseTask = vmoClient.ManagementServer.ActivateLicense(DefaultUserName, DefaultPassword);
                        int i = 0;
                        // The loop ends only when the status is Success or Failed, or when an
                        // exception is thrown; it has no iteration limit.
                        while (true)
                        {
                            if (activateLicenseTask.Status == AsyncTaskStatus.Success)
                            {
                                OnProgressChanged(100, Resources.ActivateLicense_Success);
                                return true;
                            }
                            if (activateLicenseTask.Status == AsyncTaskStatus.Failed)
                            {
                                OnProgressChanged(100, string.Format(CultureInfo.CurrentUICulture, Resources.ActivateLicense_Failed, activateLicenseTask.ErrorResult.ErrorText));
                                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Online activation failed with error: {0}", activateLicenseTask.ErrorResult.ErrorText), TraceEventType.Information);
                                return false;
                            }
                            Thread.Sleep(500);
                            activateLicenseTask.Refresh();
                            // Each half-second poll reports progress 1, 2, up to 99 and then stays
                            // at 99, so 100 is reported only once the task reaches Success or
                            // Failed.
                            if (i < 99)
                                i++;
                            OnProgressChanged(i, Resources.ProgressOnlineActivation);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception from connecting, starting the task or polling is logged here, and
                // the method then falls through to return false.
                LogManager.Write(e);
            }
            return false;
        }
    }
}
