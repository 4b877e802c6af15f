/*
 * Entry point of a helper process that performs one tray action, chosen by its first argument.
 * "settings" edits the failover server host and port through SettingsForm and
 * FailoverConfigSettings, while "start" and "stop" control the service named by the failover
 * server resources. Before any action, it exits if another process with the same executable name
 * has "settings" on its command line. When a settings change alters the host or port, it runs the
 * server configurator with /register and waits for the exit code; on a non-zero code it launches
 * the configurator again to show an error page.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.ServiceProcess;
using System.Threading.Tasks;
using System.Windows.Forms;
using Failover.UACParts;
using VideoOS.Common.EnvironmentServices;
using VideoOS.Common.Integration;
using VideoOS.Recorder.Failover.Service.TrayController;

namespace VideoOS.Recorder.Failover.Service.TrayController.UACParts
{
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1649:FileNameMustMatchTypeName", Justification = "Reviewed. Suppression is OK here.")]
    public static class AppMain
    {
        /// <summary>
        /// Appended to the assembly directory and normalised by Path.GetFullPath, so it points into
        /// a sibling of the folder that holds this executable.
        /// </summary>
        private const string ServerConfiguratorRelativePath = @"\..\Server Configurator\ServerConfigurator.exe";

        /// <summary>
        /// Only the first argument is used, compared without case. No arguments, or an unknown
        /// verb, means nothing is done.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (!CanStartUACParts())
            {
                return;
            }

            if (args.Length == 0)
            {
                return;
            }

            if (string.Equals(args[0], "settings", StringComparison.OrdinalIgnoreCase))
            {
                // Change settings dialog
                UpdateSettings();
            }

            if (string.Equals(args[0], "start", StringComparison.OrdinalIgnoreCase))
            {
                // Start Stop RS dialog
                StartService();
            }

            if (string.Equals(args[0], "stop", StringComparison.OrdinalIgnoreCase))
            {
                // Start Stop RS dialog
                StopService();
            }
        }

        private static void ShowMessageBox(string txt, MessageBoxIcon icon)
        {
            MessageBox.Show(txt,
                OemResources.Instance.FailoverServer.StartMenuShortcutTrayControllerDisplayName,
                MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1,
                0);
        }

        /// <summary>
        /// Attempt to start the Recording Server as a Windows Service.
        /// </summary>
        private static void StartService()
        {
            try
            {
                using (ServiceController sc = new ServiceController(OemResources.Instance.FailoverServer.ServiceName))
                {
                    // Start returns once the request is issued and does not wait for the service
                    // to be running. Failures surface as exceptions handled below.
                    sc.Start();
                }
            }
            catch (Exception serviceError)
            {
                // ServiceController wraps the system error in an InnerException; its message is
                // shown when present.
                var errorMessage = serviceError.InnerException != null ? serviceError.InnerException.Message : serviceError.Message;
                ShowMessageBox(
                    string.Format(CultureInfo.CurrentCulture, TextResources.TrayIconServiceStatusNotStarted, errorMessage), MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Ensure only a single process is running, the system gives an error when StartUAC / StopUAC run in parallel
        /// </summary>
        /// <returns>If there are multiple Failover UAC Parts processes running</returns>
        private static bool CanStartUACParts()
        {
            // The current process is excluded by its id, so a process never blocks itself.
            int processId = Process.GetCurrentProcess().Id;
            using (var mos = new ManagementObjectSearcher(FormattableString.Invariant($"SELECT * FROM Win32_Process WHERE Name = \"Failover.UACParts.exe\" AND ProcessId != {processId}")))
            {
                using (var objectCollection = mos.Get())
                {
                    // The match is case-sensitive, and a process whose CommandLine is null is not
                    // counted. A running "start" or "stop" instance therefore does not block.
                    var tasks = objectCollection.Cast<ManagementBaseObject>().Where(proc => proc["CommandLine"] != null && proc["CommandLine"].ToString().Contains("settings"));
                    return tasks.Count() == 0;
                }
            }
        }

        /// <summary>
        /// Attempt to stop the Recording Server Windows Service
        /// </summary>
        private static void StopService()
        {
            try
            {
                using (ServiceController stopsc = new ServiceController(OemResources.Instance.FailoverServer.ServiceName))
                {
                    // Like Start, Stop only issues the request, and failures are reported with the
                    // same inner-exception detail.
                    stopsc.Stop();
                }
            }
            catch (Exception serviceError)
            {
                var errorMessage = serviceError.InnerException != null ? serviceError.InnerException.Message : serviceError.Message;
                ShowMessageBox(
                    string.Format(CultureInfo.CurrentCulture, TextResources.TrayIconServiceStatusNotStopped, errorMessage), MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Displays a dialogue box to edit certain settings needed by clients
        /// which find connections using Remoting. This method also saves the
        /// value to the Failover.config file.
        /// </summary>
        private static void UpdateSettings()
        {
            FailoverConfigSettings fcs;

            try
            {
                // Only XmlException is handled; any other exception from locating or opening the
                // file leaves both this method and Main.
                fcs = new FailoverConfigSettings(new FileService(), OemResources.Instance.FailoverServer);
            }
            catch (System.Xml.XmlException e)
            {
                ShowMessageBox(
                    string.Format(CultureInfo.InvariantCulture, TextResources.MsgBoxReadingFailoverConfigurationFileFailed, e.Message),
                    MessageBoxIcon.Error);
                return;
            }

            using (SettingsForm form = new SettingsForm())
            {
                try
                {
                    // ServerPort throws if the port text is not an integer. In that case the
                    // message is shown and the dialog still opens, with the host name already
                    // copied and the port left at 0.
                    form.Parameters.ServerHostname = fcs.ServerHostName;
                    form.Parameters.PortNumber = fcs.ServerPort;
                }
                catch
                {
                    ShowMessageBox(
                        TextResources.MsgBoxInvalidRecorderConfigurationFile,
                        MessageBoxIcon.Error);
                }

                if (form.ShowDialog() == DialogResult.OK)
                {
                    // Computed before the setters below: after them the old and new values would
                    // be equal, and the result would always be false.
                    bool registrationRequired = FailoverConfigSettings.RegistrationRequired(
                        fcs,
                        form.Parameters.ServerHostname,
                        form.Parameters.PortNumber);

                    fcs.ServerHostName = form.Parameters.ServerHostname;
                    fcs.ServerPort = form.Parameters.PortNumber;

                    try
                    {
                        // A save failure is only reported as a warning; registration below still
                        // runs with the values held in memory.
                        fcs.SaveSettings();
                    }
                    catch (Exception ex)
                    {
                        ShowMessageBox(
                            string.Format(CultureInfo.CurrentCulture,
                                TextResources.MsgBoxSettingsUnableToSave, ex.Message), MessageBoxIcon.Warning);
                    }

                    if (registrationRequired)
                    {
                        // In case the existing address already has a scheme specified.
                        Uri.TryCreate(fcs.AuthorizationServerAddress, UriKind.Absolute, out var address);
                        var scheme = address?.Scheme;

                        if (string.IsNullOrEmpty(scheme))
                        {
                            scheme = fcs.EncryptionEnabled ? Uri.UriSchemeHttps : Uri.UriSchemeHttp;
                        }

                        var uriToStart = new UriBuilder(scheme, fcs.ServerHostName).Uri;

                        // .Result blocks this thread until the configurator exits. Exited is
                        // raised on a pool thread, so the wait does not depend on the message
                        // loop.
                        var exitCode = RunServerConfiguratorAsync("/register",
                            FormattableString.Invariant($"/managementserveraddress={ uriToStart }")).Result;
                        if (exitCode != 0)
                        {
                            // Not awaited: the second configurator starts with the error code and
                            // keeps running while this process returns.
                            RunServerConfiguratorAsync("/showpage", "1",
                                FormattableString.Invariant($"/managementserveraddress={ uriToStart }"),
                                FormattableString.Invariant($"/showerror={ exitCode }"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts the ServerConfigurator process asynchronously and runs the continuation
        /// when completed. Returns the Task of the async method.
        /// </summary>
        /// <returns>Task from async process.</returns>
        private static Task<int> RunServerConfiguratorAsync(params string[] args)
        {
            // The task completes from the Exited handler with the exit code, or at once with 0
            // when no process could be created. A missing configurator therefore looks like
            // success to the caller.
            TaskCompletionSource<int> tcs = new TaskCompletionSource<int>();
            Process process = CreateServerConfiguratorProcess(args);

            if (process != null)
            {
                // This must be set before Start for Exited to be raised; the handler disposes the
                // process after reading ExitCode.
                process.EnableRaisingEvents = true;
                process.Exited += (sender, eventArgs) =>
                {
                    tcs.SetResult(process.ExitCode);
                    process.Dispose();
                };

                // If Start throws, the exception leaves this method directly and no task is
                // returned.
                process.Start();
            }
            else
            {
                tcs.SetResult(0);
            }

            return tcs.Task;
        }

        /// <summary>
        /// Creates a new instance of the ServerconfigurtorProcess.
        /// </summary>
        public static Process CreateServerConfiguratorProcess(params string[] args)
        {
            var pathToServerConfigurator =
                Path.GetFullPath(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) +
                                 ServerConfiguratorRelativePath);

            // When the executable is absent, the user is told here and null is returned; callers
            // treat null as nothing to run.
            if (!File.Exists(pathToServerConfigurator))
            {
                MessageBox.Show(string.Format(
                        CultureInfo.CurrentCulture,
                        TextResources.ServerConfiguratorApplicationNotFound,
                        OemResources.Instance.Manager.ApplicationNameShort),
                    TextResources.MsgBoxCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, 0);
                return null;
            }

            Process process = null;
            try
            {
                process = new Process();
                process.StartInfo.FileName = pathToServerConfigurator;
                // Arguments are joined with single spaces and are not quoted, so "/showpage" and
                // "1" become "/showpage 1". Each argument is expected to contain no spaces.
                process.StartInfo.Arguments = string.Join(" ", args);
            }
            catch (Exception)
            {
                // The process is created but not started here. If setting StartInfo fails, the
                // process is disposed before the rethrow; otherwise ownership passes to the
                // caller.
                process?.Dispose();
                throw;
            }

            return process;
        }
    }
}
