/*
 * Shows the failover service's state as a Windows tray icon and runs its tray context-menu
 * commands. UpdateSettings reads the cached service state from AppMain and picks the icon and
 * tooltip, and each menu popup reads the same state to enable or disable Start and Stop. Start,
 * Stop and settings launch a helper executable next to this assembly, and the Server Configurator
 * is launched from a sibling folder. The settings helper and configurator processes are kept in
 * fields, so a second click is ignored while one is still running, and Dispose closes them.
 * Status-message requests are passed on through the StatusMessagesFormRequested event.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VideoOS.Common.Integration;
using VideoOS.Utilities.WinFormsExtensions;
using ServiceStatus = VideoOS.Common.Integration.ServiceController.ServiceStatus;
using ConnectStatus = VideoOS.Common.Integration.ServiceController.ConnectStatus;
using RecorderWatchItemErrors = VideoOS.Common.Integration.ServiceController.RecorderWatchItemErrors;

namespace VideoOS.Recorder.Failover.Service.TrayController
{
    public class TrayIconControl
    {
        /// <summary>
        /// Native error code that is checked on Win32Exception when a process launch fails; a
        /// launch that was cancelled ends quietly, with no message box.
        /// </summary>
        private const int ErrorCancelled = 1223;
        /// <summary>
        /// How long CloseProcess waits after asking a child process to close before it kills it.
        /// </summary>
        private const int ProcessExitTimeoutMilliseconds = 1000;

        private AppMain _main;
        private NotifyIcon _notifyIcon;
        private ContextMenu _contextMenu;
        private MenuItem _runMenuItem;
        private MenuItem _stopMenuItem;
        private MenuItem _settingsMenuItem;
        private MenuItem _serverConfiguratorMenuItem;
        private MenuItem _messageMenuItem;
        private MenuItem _exitMenuItem;
        private MenuItem _aboutMenuItem;
        private Icon _runningDisconnected;
        private Icon _indeterminateIcon;
        private Icon _startingIcon;
        private Icon _runningIcon;
        private Icon _stoppingIcon;
        private Icon _stoppedIcon;
        /// <summary>
        /// Handle of the helper process started for settings; it stays non-null only while that
        /// process may still be running, and UacProcessRunningSettings clears it after exit.
        /// </summary>
        private Process _uacProcess;
        /// <summary>
        /// Handle of the launched Server Configurator, tracked the same way as _uacProcess.
        /// </summary>
        private Process _svrCfgProcess;

        public event EventHandler StatusMessagesFormRequested;

        /// <summary>
        /// Owns the NotifyIcon, so disposing this container also disposes the tray icon.
        /// </summary>
        private Container _components = new Container();
        /// <summary>
        /// Serialises UpdateSettings calls; that method takes this lock before the cached state's
        /// SyncRoot, so both locks are always taken in that order.
        /// </summary>
        private object _membersLock = new object();

        /// <summary>
        /// Loads the state icons and builds the menu, but assigns no icon, so the tray shows a
        /// state icon only after UpdateSettings runs.
        /// </summary>
        public TrayIconControl(AppMain main)
        {
            _main = main;

            _indeterminateIcon = OemResources.Instance.FailoverServer.TrayIconIndeterminate;
            _runningDisconnected = OemResources.Instance.FailoverServer.TrayIconRunningDisconnected;
            _startingIcon = OemResources.Instance.FailoverServer.TrayIconStarting;
            _runningIcon = OemResources.Instance.FailoverServer.TrayIconRunning;
            _stoppingIcon = OemResources.Instance.FailoverServer.TrayIconStopping;
            _stoppedIcon = OemResources.Instance.FailoverServer.TrayIconStopped;

            _runMenuItem = new MenuItem(Resources.Menu.MenuStartService, MenuItem_Run_Click);
            _stopMenuItem = new MenuItem(Resources.Menu.MenuStopService, MenuItem_Stop_Click);
            _messageMenuItem = new MenuItem(Resources.Menu.MenuShowStatusMessages, MenuItem_StatusMessages_Click);
            _settingsMenuItem = new MenuItem(Resources.Menu.MenuChangeRecorderSettings, MenuItem_Settings_Click);
            _serverConfiguratorMenuItem = new MenuItem(Resources.Menu.MenuServerConfigurator, MenuItem_ServerConfigurator_Click);
            _aboutMenuItem = new MenuItem(Resources.Menu.MenuAbout, MenuItem_About_Click);
            _exitMenuItem = new MenuItem(Resources.Menu.MenuExit, MenuItem_Exit_Click);

            _contextMenu = new ContextMenu();
            CreateContextMenu();

            _notifyIcon = new NotifyIcon(_components);
            _notifyIcon.Visible = false;
            _notifyIcon.DoubleClick += NotifyIcon_DoubleClick;
            _notifyIcon.Visible = true;
            _notifyIcon.ContextMenu = _contextMenu;
        }

        private static void ShowMessageBox(string text, MessageBoxIcon icon)
        {
            MessageBox.Show(text, OemResources.Instance.FailoverServer.StartMenuShortcutTrayControllerDisplayName, MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Rebuilding starts from Clear and re-subscribes Popup after removing it, so calling this
        /// again neither duplicates items nor attaches the handler twice.
        /// </summary>
        private void CreateContextMenu()
        {
            _contextMenu.MenuItems.Clear();
            _contextMenu.MenuItems.Add(_runMenuItem);
            _contextMenu.MenuItems.Add(_stopMenuItem);
            _contextMenu.MenuItems.Add(Resources.Menu.Separator);
            _contextMenu.MenuItems.Add(_messageMenuItem);
            _contextMenu.MenuItems.Add(Resources.Menu.Separator);
            _contextMenu.MenuItems.Add(_settingsMenuItem);
            _contextMenu.MenuItems.Add(_serverConfiguratorMenuItem);
            _contextMenu.MenuItems.Add(Resources.Menu.Separator);
            _contextMenu.MenuItems.Add(_aboutMenuItem);
            _contextMenu.MenuItems.Add(_exitMenuItem);
            _contextMenu.Popup -= OnContextMenuPopup;
            _contextMenu.Popup += OnContextMenuPopup;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only the disposing path releases anything. The icon is hidden before the container is
        /// disposed, and then any tracked child processes are closed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }

            _notifyIcon.Visible = false;
            if (_components != null)
            {
                _components.Dispose();
            }

            if (_uacProcess != null)
            {
                CloseProcess(_uacProcess);
                _uacProcess = null;
            }

            if (_svrCfgProcess != null)
            {
                CloseProcess(_svrCfgProcess);
                _svrCfgProcess = null;
            }
        }

        /// <summary>
        /// Refresh drops cached process data so HasExited is current. A running process is first
        /// asked to close its main window, then killed if it hasn't exited within
        /// ProcessExitTimeoutMilliseconds (1000 ms). The handle is disposed in every case.
        /// </summary>
        private static void CloseProcess(Process process)
        {
            process.Refresh();
            if (!process.HasExited)
            {
                process.CloseMainWindow();
                if (!process.WaitForExit(ProcessExitTimeoutMilliseconds))
                {
                    process.Kill();
                }
            }
            process.Dispose();
        }

        /// <summary>
        /// Raises with null event args. Both the double-click and the menu item route through here.
        /// </summary>
        protected virtual void OnStatusMessagesFormRequested()
        {
            if (StatusMessagesFormRequested != null)
            {
                StatusMessagesFormRequested(this, null);
            }
        }

        /// <summary>
        /// Maps the cached service state to one tray icon and one tooltip status text, holding the
        /// state's SyncRoot so all fields come from one snapshot.
        /// </summary>
        public void UpdateSettings()
        {
            lock (_membersLock)
            {
                string statusText = "";
                lock (_main.CachedStateFirstInstance.SyncRoot)
                {
                    var state = _main.CachedStateFirstInstance.BasicRecorderFailoverServiceState;
                    switch (state.ServiceStatus)
                    {
                        case ServiceStatus.Indeterminate:
                            _notifyIcon.Icon = _indeterminateIcon;
                            statusText = Resources.Text.TrayIconServiceStatusIndeterminate;
                            break;

                        // The connect status sets the base text. Each later check that matches
                        // overwrites both text and icon, so the last matching check wins. Example:
                        // connected, with a local authorization error and one watch item with an
                        // SSL error, ends on the watch-item SSL text with the disconnected icon.
                        case ServiceStatus.Running:
                            if (state.ConnectStatus == ConnectStatus.Connected)
                            {
                                statusText = Resources.Text.TrayIconServiceStatusRunning;
                                _notifyIcon.Icon = _runningIcon;
                            }
                            else if (state.ConnectStatus == ConnectStatus.AttachPending)
                            {
                                statusText = Resources.Text.TrayIconServiceStatusRunningAttachPending;
                                _notifyIcon.Icon = _runningDisconnected;
                            }
                            else
                            {
                                statusText = Resources.Text.TrayIconServiceStatusRunningDisconnected;
                                _notifyIcon.Icon = _runningDisconnected;
                            }

                            if (state.LocalRecorderStartupError)
                            {
                                statusText = Resources.Text.TrayIconServiceStatusRunningLocalRecorderStartupError;
                                _notifyIcon.Icon = _runningDisconnected;
                            }

                            if (state.HasAuthorizationErrorWithLocalRecorder)
                            {
                                statusText = Resources.Text.TrayIconServiceStatusRunningLocalAuthorizationError;
                                _notifyIcon.Icon = _runningDisconnected;
                            }

                            if (state.HasSslErrorWithLocalRecorder)
                            {
                                statusText = Resources.Text.TrayIconServiceStatusRunningSslErrorLocal;
                                _notifyIcon.Icon = _runningDisconnected;
                            }

                            // Every error branch shows the same _runningDisconnected icon, so only
                            // the tooltip text tells these errors apart.
                            if (state.RecorderWatchItems.Any(w => w.Errors == RecorderWatchItemErrors.AuthorizationError))
                            {
                                statusText = Resources.Text.TrayIconServiceStatusRunningAuthorizationError;
                                _notifyIcon.Icon = _runningDisconnected;
                            }

                            if (state.RecorderWatchItems.Any(w => w.Errors == RecorderWatchItemErrors.SslError))
                            {
                                statusText = Resources.Text.TrayIconServiceStatusRunningSslError;
                                _notifyIcon.Icon = _runningDisconnected;
                            }
                            break;

                        case ServiceStatus.Stopped:
                            _notifyIcon.Icon = _stoppedIcon;
                            statusText = Resources.Text.TrayIconServiceStatusStopped;
                            break;

                        case ServiceStatus.StartPending:
                            _notifyIcon.Icon = _startingIcon;
                            statusText = Resources.Text.TrayIconServiceStatusStartPending;
                            break;

                        case ServiceStatus.StopPending:
                            _notifyIcon.Icon = _stoppingIcon;
                            statusText = Resources.Text.TrayIconServiceStatusStopPending;
                            break;

                        // An unlisted status shows the stopped icon but keeps statusText empty, so
                        // the tooltip holds only the application name in the format.
                        default:
                            _notifyIcon.Icon = _stoppedIcon;
                            break;
                    }

                    // The tooltip combines the application name and the chosen status through the
                    // TrayIconToolTipStatus format string.
                    _notifyIcon.SetText(string.Format(CultureInfo.CurrentCulture, Resources.Text.TrayIconToolTipStatus, OemResources.Instance.FailoverServer.ApplicationName, statusText));
                }
            }
        }

        /// <summary>
        /// Runs each time the menu opens, so Start and Stop match the current cached status.
        /// Running allows only Stop, Stopped allows only Start, Indeterminate allows both, and the
        /// pending states disable both.
        /// </summary>
        private void OnContextMenuPopup(object sender, EventArgs e)
        {
            lock (_main.CachedStateFirstInstance.SyncRoot)
            {
                switch (_main.CachedStateFirstInstance.BasicRecorderFailoverServiceState.ServiceStatus)
                {
                    case ServiceStatus.Running:
                        _runMenuItem.Enabled = false;
                        _stopMenuItem.Enabled = true;
                        break;

                    case ServiceStatus.Stopped:
                        _runMenuItem.Enabled = true;
                        _stopMenuItem.Enabled = false;
                        break;

                    case ServiceStatus.Indeterminate:
                        _runMenuItem.Enabled = true;
                        _stopMenuItem.Enabled = true;
                        break;

                    default:
                        _runMenuItem.Enabled = false;
                        _stopMenuItem.Enabled = false;
                        break;
                }
            }
        }

        private void NotifyIcon_DoubleClick(object sender, EventArgs e)
        {
            OnStatusMessagesFormRequested();
        }

        private void MenuItem_StatusMessages_Click(object sender, EventArgs e)
        {
            OnStatusMessagesFormRequested();
        }

        /// <summary>
        /// Ignored while a settings helper process is still alive. Start itself is not tracked, so
        /// repeated clicks can launch several helpers.
        /// </summary>
        private void MenuItem_Run_Click(object sender, EventArgs e)
        {
            if (!UacProcessRunningSettings())
            {
                StartUacProcess("start", false);
            }
        }

        private void MenuItem_Stop_Click(object sender, EventArgs e)
        {
            if (!UacProcessRunningSettings())
            {
                StartUacProcess("stop", false);
            }
        }

        /// <summary>
        /// Settings can be changed only when the cached status is exactly Stopped. Any other
        /// status, Indeterminate included, shows an information box instead. The state lock is
        /// released before the helper is launched.
        /// </summary>
        private void MenuItem_Settings_Click(object sender, EventArgs e)
        {
            if (UacProcessRunningSettings())
            {
                return;
            }

            lock (_main.CachedStateFirstInstance.SyncRoot)
            {
                if (_main.CachedStateFirstInstance.BasicRecorderFailoverServiceState.ServiceStatus != ServiceStatus.Stopped)
                {
                    string message = Resources.Text.MsgBoxSettingsChangeNotPossibleUntilStopped;
                    ShowMessageBox(message, MessageBoxIcon.Information);
                    return;
                }
            }

            StartUacProcess("settings", true);
        }

        /// <summary>
        /// Starts the configurator only if no launched instance is still running; an exited
        /// instance is cleared by the check.
        /// </summary>
        private void MenuItem_ServerConfigurator_Click(object sender, EventArgs e)
        {
            if (!ServerConfiguratorProcessRunning())
            {
                StartServerConfigurator();
            }
        }

        /// <summary>
        /// Closing is left to AppMain; nothing is disposed here.
        /// </summary>
        private void MenuItem_Exit_Click(object sender, EventArgs e)
        {
            _main.Exit();
        }

        private void MenuItem_About_Click(object sender, EventArgs e)
        {
            using (AboutForm aboutForm = new AboutForm())
            {
                aboutForm.ShowDialog();
            }
        }

        /// <summary>
        /// Runs Failover.UACParts.exe from this assembly's folder with the given verb. Only the
        /// settings launch keeps the handle: moving it to _uacProcess and nulling the local stops
        /// the finally block from disposing it. Start and stop launches are disposed at once and
        /// not tracked. A cancelled launch is silent; any other Win32 failure is shown as an
        /// information message.
        /// </summary>
        private void StartUacProcess(string uacArguments, bool isSettings)
        {
            Process process = null;
            try
            {
                process = new Process();
                process.StartInfo.FileName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Failover.UACParts.exe";
                process.StartInfo.Arguments = uacArguments;
                process.Start();
                if (isSettings)
                {
                    _uacProcess = process;
                    process = null;
                }
            }
            catch (Win32Exception ex)
            {
                if (ex.NativeErrorCode != ErrorCancelled)
                {
                    ShowMessageBox(ex.Message, MessageBoxIcon.Information);
                }
            }
            finally
            {
                process?.Dispose();
            }
        }

        /// <summary>
        /// Returns true only while the tracked settings process is alive. Once it has exited, the
        /// handle is disposed and the field is cleared, so the next call returns false without
        /// checking again.
        /// </summary>
        private bool UacProcessRunningSettings()
        {
            bool running = false;
            if (_uacProcess != null)
            {
                _uacProcess.Refresh();
                if (!_uacProcess.HasExited)
                {
                    running = true;
                }
                else
                {
                    _uacProcess.Dispose();
                    _uacProcess = null;
                }
            }
            return running;
        }

        private void StartServerConfigurator()
        {
            // GetFullPath resolves the ".." so the configurator is looked up in a sibling folder.
            // Example: an assembly in C:\App\Failover gives C:\App\Server
            // Configurator\ServerConfigurator.exe.
            string directory = Path.GetFullPath(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\..\\Server Configurator");
            string fileName = Path.Combine(directory, "ServerConfigurator.exe");
            // A missing executable is reported as an error before any launch is tried, so
            // Process.Start never sees a bad path here.
            if (!File.Exists(fileName))
            {
                string message = Resources.Text.MsgBoxServerConfiguratorApplicationNotFound;
                ShowMessageBox(message, MessageBoxIcon.Error);
                return;
            }

            Process process = null;
            try
            {
                process = new Process();
                process.StartInfo.FileName = fileName;
                process.Start();
                // Ownership passes to the field, and nulling the local keeps the finally block
                // from disposing the live handle. If Start throws, the local is still set and is
                // disposed there.
                _svrCfgProcess = process;
                process = null;
            }
            catch (Win32Exception ex)
            {
                if (ex.NativeErrorCode != ErrorCancelled)
                {
                    ShowMessageBox(ex.Message, MessageBoxIcon.Information);
                }
            }
            finally
            {
                process?.Dispose();
            }
        }

        /// <summary>
        /// Works like UacProcessRunningSettings, but for the configurator handle: true only while
        /// it is alive, and the handle is disposed and cleared once it has exited.
        /// </summary>
        private bool ServerConfiguratorProcessRunning()
        {
            bool running = false;
            if (_svrCfgProcess != null)
            {
                _svrCfgProcess.Refresh();
                if (!_svrCfgProcess.HasExited)
                {
                    running = true;
                }
                else
                {
                    _svrCfgProcess.Dispose();
                    _svrCfgProcess = null;
                }
            }
            return running;
        }
    }
}
