/*
 * Runs a hardware scan on the single recording server through the Configuration API and returns
 * the devices found as XML inside a ScanResults. DoHardwareScan drives the steps in order: it
 * finds the recorder item, invokes HardwareScanExpress to get a task item, and polls that task
 * until it leaves Idle or InProgress, reporting progress along the way. It then turns the task's
 * children into HardwareConfiguration entries, matching each one against the recorder's driver
 * folder. Every Configuration API call goes through CallWithRetry on the service manager passed
 * in. A HardwareScanException carries a ScanErrorCode, which DoHardwareScan turns into a result
 * holding that code and an empty configuration list.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using VideoOS.ConfigurationAPI;
using VideoOS.Installer.Common.Utilities;
using VideoOS.Installer.Logging;
using VideoOS.Installer.SystemConfigurationPlugin.Properties;
using VideoOS.Management.Common;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    public class HardwareScanPlugin : ProgressPlugin
    {
        public HardwareScanPlugin(int serverPort) : base(serverPort, 20)
        {
        }

        /// <summary>
        /// Executes the hardware scanning</summary>
        /// <returns>Returns the hardware found during scanning</returns>
        public ScanResults DoHardwareScan(bool useDefaultCredentials, string userName1, string password1, string userName2, string password2,
            string userName3, string password3, bool useHttpsScan,
            ConfigurationApiServiceManager serviceManager, CancellationToken cancellation)
        {
            // Progress is reset to 0 before the argument check, so a null service manager still
            // leaves the progress display at zero.
            OnProgressChanged(0, Resources.ScanningForHardware);
            if (serviceManager == null)
            {
                throw new ArgumentNullException("serviceManager");
            }

            try
            {
                var recordingServerFolder = GetRecorderItem(serviceManager);
                var task = StartScan(recordingServerFolder, useDefaultCredentials, userName1, password1, userName2, password2, userName3, password3, useHttpsScan, serviceManager);
                task = EnsureScanningDone(task, serviceManager, cancellation);
                var scanResults = GetScanResult(task, recordingServerFolder, serviceManager);
                // The collected configurations are serialized to XML, and the result is paired
                // with NoError.
                return new ScanResults(ScanErrorCode.NoError, HardwareConfigurations.GetAsXml(scanResults));
            }
            catch (HardwareScanException scanException)
            {
                // HandleEmptyScanResult can throw with an empty message, and such exceptions are
                // not logged.
                if (!string.IsNullOrEmpty(scanException.Message))
                {
                    LogManager.Write($"Scanning hardware exception: {scanException.Message}");
                }
                // On failure, an empty HardwareConfigurations is still serialized, so callers
                // always receive XML alongside the error code.
                return new ScanResults(scanException.ErrorCode, HardwareConfigurations.GetAsXml(new HardwareConfigurations()));
            }
        }

        private static ConfigurationItem GetRecorderItem(ConfigurationApiServiceManager serviceManager)
        {
            // Assume that we only use 1 recorder, equal to local host, in installer
            var recorderItems = serviceManager.CallWithRetry(client => client.GetChildItems("/RecordingServerFolder"), null);
            // Zero recorders and several recorders are both rejected with a Generic error.
            if (recorderItems.Length != 1)
            {
                throw new HardwareScanException(ScanErrorCode.Generic, "Invalid number of recorders when starting scan");
            }
            return recorderItems[0];
        }

        private static ConfigurationItem StartScan(ConfigurationItem recorderItem, bool useDefaultCredentials, string userName1, string password1,
            string userName2, string password2, string userName3, string password3, bool useHttpsScan, ConfigurationApiServiceManager serviceManager)
        {
            // The first InvokeMethod call returns an invoke-info item. Its properties are filled
            // below and then sent back in a second HardwareScanExpress call that actually starts
            // the scan.
            var hardwareScanInvokeInfo = serviceManager.CallWithRetry(client => client.InvokeMethod(recorderItem, "HardwareScanExpress"), null);

            hardwareScanInvokeInfo.Properties.SetValue("UseDefaultCredentials", useDefaultCredentials);
            // Credentials cascade. The secondary pair is sent only when the primary user name is
            // non-empty, and the tertiary pair only when the secondary one is too. For example, an
            // empty userName1 with userName2 set to "admin" sends no user names at all.
            if (!string.IsNullOrEmpty(userName1))
            {
                hardwareScanInvokeInfo.Properties.SetValue("PrimaryUserName", userName1);
                hardwareScanInvokeInfo.Properties.SetValue("PrimaryPassword", password1);
                if (!string.IsNullOrEmpty(userName2))
                {
                    hardwareScanInvokeInfo.Properties.SetValue("SecondaryUserName", userName2);
                    hardwareScanInvokeInfo.Properties.SetValue("SecondaryPassword", password2);
                    if (!string.IsNullOrEmpty(userName3))
                    {
                        hardwareScanInvokeInfo.Properties.SetValue("TertiaryUserName", userName3);
                        hardwareScanInvokeInfo.Properties.SetValue("TertiaryPassword", password3);
                    }
                }
            }
            hardwareScanInvokeInfo.Properties.SetValue("UseSecurePort", useHttpsScan);
            string taskPath;
            // The second invoke's result carries the Path of the scan task item, which is then
            // fetched by that path.
            if (!serviceManager.CallWithRetry(client => client.InvokeMethod(hardwareScanInvokeInfo, "HardwareScanExpress"), null).Properties.TryGetPropertyValue("Path", out taskPath))
            {
                throw new HardwareScanException(ScanErrorCode.Generic, "Task path is not found");
            }
            return serviceManager.CallWithRetry(client => client.GetItem(taskPath), null);
        }
        
        private ConfigurationItem EnsureScanningDone(ConfigurationItem task, ConfigurationApiServiceManager serviceManager, CancellationToken token)
        {
            string state;
            if (!task.Properties.TryGetPropertyValue("State", out state))
            {
                throw new HardwareScanException(ScanErrorCode.Generic, "Cannot lookup scan state");
            }

            // Starting at int.MinValue makes the first non-negative progress value always get
            // reported. The -1 that GetProgress returns for missing progress is never reported.
            int lastProgess = int.MinValue;
            // Any state other than Idle or InProgress ends the loop, and the last fetched task is
            // returned.
            while (state.Equals("Idle", StringComparison.Ordinal) || state.Equals("InProgress", StringComparison.Ordinal))
            {
                int progress = GetProgress(task);
                if (progress >= 0 && progress != lastProgess)
                {
                    lastProgess = progress;
                    OnProgressChanged(progress, Resources.ScanningForHardware);
                }

                // Polling blocks the calling thread for 500 ms between fetches.
                Thread.Sleep(500);
                // The task is fetched again by path so that State and Progress reflect the
                // server's current values.
                task = serviceManager.CallWithRetry(client => client.GetItem(task.Path), null);

                // On cancellation, the server is asked to stop the task. The loop keeps polling
                // until the state leaves Idle or InProgress, so devices found so far are still
                // collected.
                if (token.IsCancellationRequested)
                {
                    LogManager.Write("Stopping task and retrieving discovered devices so far.");
                    serviceManager.CallWithRetry(client => client.InvokeMethod(task, "TaskStop"), null);
                }

                if (!task.Properties.TryGetPropertyValue("State", out state))
                {
                    throw new HardwareScanException(ScanErrorCode.Generic, "Cannot lookup scan state after multiple iterations");
                }
            }
            return task;
        }

        private static HardwareConfigurations GetScanResult(ConfigurationItem task, ConfigurationItem recorderItem, ConfigurationApiServiceManager serviceManager)
        {
            // A task without filled children goes to HandleEmptyScanResult, which throws on every
            // path, so FillChildren runs only when children are present.
            if (!task.ChildrenFilled)
            {
                HandleEmptyScanResult(task);
            }

            return FillChildren(task, recorderItem, serviceManager);
        }

        private static void HandleEmptyScanResult(ConfigurationItem task)
        {
            string state;
            if (!task.Properties.TryGetPropertyValue("State", out state))
            {
                throw new HardwareScanException(ScanErrorCode.Generic, "Cannot lookup scan state on getting scan result");
            }

            // For the Error and Unknown states, two specific error code strings map to
            // NoHardwareFound and AlreadyRunning, and every other code maps to Generic. Any other
            // state throws Generic with an empty message, which DoHardwareScan does not log.
            if (state.Equals("Error", StringComparison.Ordinal) || state.Equals("Unknown", StringComparison.Ordinal))
            {
                string errorCode = string.Empty;
                string text = string.Empty;
                task.Properties.TryGetPropertyValue("ErrorCode", out errorCode);
                task.Properties.TryGetPropertyValue("ErrorText", out text);
                var message = $"Scanning Hardware failed, Error message: {text} error code: {errorCode}";
                if (errorCode == "60638")
                {
                    throw new HardwareScanException(ScanErrorCode.NoHardwareFound, message);
                }
                if (errorCode == "60631")
                {
                    throw new HardwareScanException(ScanErrorCode.AlreadyRunning, message);
                }
                throw new HardwareScanException(ScanErrorCode.Generic, message);
            }
            throw new HardwareScanException(ScanErrorCode.Generic, "");
        }

        private static HardwareConfigurations FillChildren(ConfigurationItem task, ConfigurationItem recorderItem, ConfigurationApiServiceManager serviceManager)
        {
            var scanResult = new HardwareConfigurations();
            var recorderChildren = serviceManager.CallWithRetry(client => client.GetChildItems(recorderItem.Path), null);
            // The recorder's second child item is used as the folder of drivers whose paths the
            // scanned devices reference.
            string hardwareDriverFolder = recorderChildren[1].Path;
            // The driver folder's children are fetched once and matched by exact path for every
            // scanned device.
            var hardwareDriverFolderChildren = serviceManager.CallWithRetry(client => client.GetChildItems(hardwareDriverFolder), null);
            foreach (var child in task.Children)
            {
                string driverPath = child.Properties.First(f => f.Key.Equals("HardwareDriverPath", StringComparison.OrdinalIgnoreCase)).Value;
                var matchingDriver = hardwareDriverFolderChildren.FirstOrDefault(o => o.Path == driverPath);
                // When no driver matches the path, matchingDriver is null and the device is
                // skipped.
                if (matchingDriver == null)
                {
                    continue;
                }
                // The matched driver's display name becomes the device name in the configuration.
                var cameraConfiguration = ConfigItemToCameraConfiguration(child, matchingDriver.DisplayName);
                // A null result means the device lacked a required property or had an unparsable
                // flag, and such a device is left out.
                if (cameraConfiguration != null)
                {
                    scanResult.Add(cameraConfiguration);
                }
            }
            return scanResult;
        }

        private static int GetProgress(ConfigurationItem task)
        {
            if (task != null)
            {
                // The Progress key is matched case-insensitively. When it is absent, -1 is
                // returned, and the polling loop ignores that value.
                var progressProperty = task.Properties.FirstOrDefault(f => f.Key.Equals("Progress", StringComparison.OrdinalIgnoreCase));
                if (progressProperty != null)
                {
                    // Progress is parsed with the invariant culture, so the server's number format
                    // does not depend on the local culture.
                    return int.Parse(progressProperty.Value, CultureInfo.InvariantCulture);
                }
            }
            return -1;
        }
        
        /// <summary>
        /// Reads the five properties case-insensitively. If any is missing, First throws; if
        /// HardwareScanValidated is not true or false in any letter case, bool.Parse throws. The
        /// catch turns either case into null, so FillChildren skips the device.
        /// </summary>
        private static HardwareConfiguration ConfigItemToCameraConfiguration(ConfigurationItem scanResult, string cameraName)
        {
            try
            {
                string userName = scanResult.Properties.First(f => f.Key.Equals("UserName", StringComparison.OrdinalIgnoreCase)).Value;
                string password = scanResult.Properties.First(f => f.Key.Equals("Password", StringComparison.OrdinalIgnoreCase)).Value;
                string hardwareAddress = scanResult.Properties.First(f => f.Key.Equals("HardwareAddress", StringComparison.OrdinalIgnoreCase)).Value;
                string hardwareDriverPath = scanResult.Properties.First(f => f.Key.Equals("HardwareDriverPath", StringComparison.OrdinalIgnoreCase)).Value;
                bool validCredentials = bool.Parse(scanResult.Properties.First(f => f.Key.Equals("HardwareScanValidated", StringComparison.OrdinalIgnoreCase)).Value);
                return new HardwareConfiguration(userName, password, hardwareDriverPath, hardwareAddress, validCredentials, cameraName);
            }
            catch
            {
                return null;
            }
        }
    }
}
