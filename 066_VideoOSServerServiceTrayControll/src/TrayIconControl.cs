/*
 * Owns the notification-area icon and its context menu. Menu items call AppMain's static helper
 * launches, its Exit, the help topic or the about box. Double-click and the status item raise
 * StatusMessagesFormRequested for AppMain to handle. The icon, tooltip and enabled start/stop
 * items all depend on the service status in AppMain's cached state, which is read under that
 * cache's SyncRoot. AppMain calls UpdateSettings after building this control and on state events,
 * while the enabled flags are recomputed each time the menu pops up.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using VideoOS.Common;
using VideoOS.Common.Integration;
using VideoOS.Common.Integration.ServiceController;
using VideoOS.Server.Service.TrayController.Resources;
using VideoOS.Utilities.WinFormsExtensions;
using VideoOS.Common.Controls;

using Menu = VideoOS.Server.Service.TrayController.Resources.Menu;
using Global = global::Server.UACParts;

namespace VideoOS.Server.Service.TrayController
{
    /// <summary>
    /// Provides controls for display in the system tray.
    /// </summary>
    public class TrayIconControl
    {
        #region Private Fields

        AppMain _main;

        /// <summary>
        /// Owns the NotifyIcon, so disposing the container in Dispose also disposes the icon.
        /// </summary>
        Container _components = new Container();
        NotifyIcon _notifyIcon;
        ContextMenu _contextMenu;
        MenuItem _runMenuItem;
        MenuItem _stopMenuItem;
        MenuItem _messageMenuItem;
        MenuItem _aboutMenuItem;
        MenuItem _changeEncryptionMenuItem;
        MenuItem _changeLicenseItem;
        MenuItem _exitMenuItem;
        MenuItem _restoreMenuItem;
        MenuItem _selectBackupFolderMenuItem;
        MenuItem _helpMenuItem;
        MenuItem _resetSystemRecoveryPassword;
        MenuItem _enterSystemRecoveryPassword;
        MenuItem _configureMsFailoverMenuItem;
        /// <summary>
        /// Kept so the separator after the failover item can be hidden along with that item.
        /// </summary>
        MenuItem _configureMsFailoverMenuItemSeparator;
        /// <summary>
        /// Serializes UpdateSettings calls. UpdateSettings takes this lock before the cache
        /// SyncRoot, the only place both locks are held.
        /// </summary>
        object _membersLock = new object();
                
        Icon _indeterminateIcon;
        Icon _runningIcon;
        Icon _startingIcon;
        Icon _stoppedIcon;
        Icon _stoppingIcon;

        #endregion Private Fields

        #region Constructors
        /// <summary>
        /// Construct an object to control system tray items.
        /// </summary>
        /// <param name="main">The main process object</param>
        public TrayIconControl(AppMain main)
        {
            _main = main;

            // The icons are fetched once here, and UpdateSettings only switches among these five.
            _indeterminateIcon = OemResources.Instance.Server.TrayIconIndeterminate;
            _runningIcon = OemResources.Instance.Server.TrayIconRunning;
            _startingIcon = OemResources.Instance.Server.TrayIconStarting;
            _stoppedIcon = OemResources.Instance.Server.TrayIconStopped;
            _stoppingIcon = OemResources.Instance.Server.TrayIconStopping;

            _runMenuItem = new MenuItem(Menu.StartService, Menu_Run_Click);
            _stopMenuItem = new MenuItem(Menu.StopService, Menu_Stop_Click);
            _messageMenuItem = new MenuItem(Menu.ShowStatusMessages, Menu_StatusMessages_Click);
            _resetSystemRecoveryPassword = new MenuItem(Menu.ResetTheSystemRecoveryPassword, Menu_ChangeSystemRecoveryPassword_Click);
            _enterSystemRecoveryPassword = new MenuItem(Menu.EnterTheSystemRecoveryPassword, Menu_EnterSystemRecoveryPassword_Click);
            _changeEncryptionMenuItem = new MenuItem(Menu.EncryptionConfiguration, Menu_ChangeEncryptionConfiguration_Click);
            _changeLicenseItem = new MenuItem(Menu.ChangeLicense, Menu_ChangeLicense_Click);
            _restoreMenuItem = new MenuItem(Menu.Restore, Menu_Restore_Click);
            _selectBackupFolderMenuItem = new MenuItem(Menu.SelectBackupFolder, Menu_SelectBackupFolder_Click);
            _helpMenuItem = new MenuItem(Menu.Help, Menu_Help_Click);
            _aboutMenuItem = new MenuItem(Menu.About, Menu_About_Click);
            _exitMenuItem = new MenuItem(Menu.Exit, Menu_Exit_Click);
            _configureMsFailoverMenuItem = new MenuItem(Menu.ConfigureMsFailover, Menu_Configure_Failover_Click);

            _contextMenu = new ContextMenu();
            // The array order is the on-screen menu order. All separators are anonymous except the
            // one after the failover entry, which is kept in a field.
            _contextMenu.MenuItems.AddRange(new MenuItem[]
            {
                _runMenuItem,
                _stopMenuItem,
                new MenuItem(Menu.Separator),
                _messageMenuItem,
                new MenuItem(Menu.Separator),
                _resetSystemRecoveryPassword,
                _enterSystemRecoveryPassword,
                new MenuItem(Menu.Separator),
                _configureMsFailoverMenuItem,
                _configureMsFailoverMenuItemSeparator = new MenuItem(Menu.Separator),
                _changeEncryptionMenuItem,
                _changeLicenseItem,
                _restoreMenuItem,
                _selectBackupFolderMenuItem,
                _helpMenuItem,
                _aboutMenuItem,
                _exitMenuItem
            });

            // Popup recomputes the enabled items just before the menu shows, so they reflect the
            // cache at that moment rather than the last state event.
            _contextMenu.Popup += ContextMenu_Popup;

            _notifyIcon = new NotifyIcon(_components);
            _notifyIcon.Visible = false;
            _notifyIcon.ContextMenu = _contextMenu;
            _notifyIcon.DoubleClick += NotifyIcon_DoubleClick;
            _notifyIcon.Visible = true;

            // When the OEM app resources report that failover is unsupported, the failover item
            // and its separator are hidden but stay in the menu collection.
            if (!OemResources.Instance.App.MSFailoverSupported)
            {
                _configureMsFailoverMenuItem.Visible = false;
                _configureMsFailoverMenuItemSeparator.Visible = false;
            }

            var serverConfiguration = new Global.ServerConfig(new VideoOS.Common.EnvironmentServices.FileService());
            CorporateHelp.Instance.Initialize(serverConfiguration.VmoServerName, serverConfiguration.VmoServerPort);

        }
        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Clean up the notification icon.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Clean up the notification icon.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The icon is hidden first, then the container disposes it.
                _notifyIcon.Visible = false;

                if (_components != null)
                {
                    _components.Dispose();
                }
            }
        }

        #endregion Public Methods

        #region Public Interfaces

        /// <summary>
        /// Event of StatusMessagesFormRequested
        /// </summary>
        public event EventHandler StatusMessagesFormRequested;
        #endregion Public Interfaces

        #region Methods

        /// <summary>
        /// Trigger event if handlers are registered
        /// </summary>
        protected virtual void OnStatusMessagesFormRequested()
        {
            // Passes null instead of EventArgs.Empty; AppMain's handler does not read the
            // argument.
            StatusMessagesFormRequested?.Invoke(this, null);
        }

        #endregion Methods

        #region Event Handlers

        private void NotifyIcon_DoubleClick(object sender, EventArgs e)
        {
            OnStatusMessagesFormRequested();
        }

        private void ContextMenu_Popup(object sender, EventArgs e)
        {
            // Example: Running enables only Stop and disables entering the recovery password.
            // Stopped enables Start and the password entry and disables Stop. Unknown enables all
            // three.
            lock (_main.CachedStateFirstInstance.SyncRoot)
            {
                switch (_main.CachedStateFirstInstance.BasicServerServiceState.ServiceStatus)
                {
                    case ServiceStatus.Running:
                        _runMenuItem.Enabled = false;
                        _stopMenuItem.Enabled = true;
                        _enterSystemRecoveryPassword.Enabled = false;
                        break;

                    case ServiceStatus.Stopped:
                        _runMenuItem.Enabled = true;
                        _stopMenuItem.Enabled = false;
                        _enterSystemRecoveryPassword.Enabled = true;
                        break;

                    case ServiceStatus.Unknown:
                        _runMenuItem.Enabled = true;
                        _stopMenuItem.Enabled = true;
                        _enterSystemRecoveryPassword.Enabled = true;
                        break;

                    default:  // Starting or Stopping
                        _runMenuItem.Enabled = false;
                        _stopMenuItem.Enabled = false;
                        _enterSystemRecoveryPassword.Enabled = false;
                        break;
                }
            }
        }

        private void Menu_StatusMessages_Click(object sender, EventArgs e)
        {
            OnStatusMessagesFormRequested();
        }

        /// <summary>
        /// Updates the settings.
        /// </summary>
        public void UpdateSettings()
        {
            // Takes _membersLock first and then the cache lock, the order described on the field.
            lock (_membersLock)
            {
                string statusString = "";

                lock (_main.CachedStateFirstInstance.SyncRoot)
                {
                    switch (_main.CachedStateFirstInstance.BasicServerServiceState.ServiceStatus)
                    {
                        case ServiceStatus.Unknown:
                            _notifyIcon.Icon = _indeterminateIcon;
                            statusString = Text.TrayIconServiceStatusIndeterminate;
                            break;

                        case ServiceStatus.Running:
                            statusString = Text.TrayIconServiceStatusRunning;
                            _notifyIcon.Icon = _runningIcon;
                            break;

                        case ServiceStatus.Stopped:
                            _notifyIcon.Icon = _stoppedIcon;
                            statusString = Text.TrayIconServiceStatusStopped;
                            break;

                        case ServiceStatus.StartPending:
                            _notifyIcon.Icon = _startingIcon;
                            statusString = Text.TrayIconServiceStatusStartPending;
                            break;

                        case ServiceStatus.StopPending:
                            _notifyIcon.Icon = _stoppingIcon;
                            statusString = Text.TrayIconServiceStatusStopPending;
                            break;

                        // Any status not listed above falls back to the stopped icon, with an
                        // empty status text in the tooltip.
                        default:
                            _notifyIcon.Icon = _stoppedIcon;
                            break;
                    }
                    // The tooltip combines the application name and status text through the
                    // resource format string. SetText comes from the WinForms extensions namespace
                    // imported above.
                    _notifyIcon.SetText(string.Format(Text.TrayIconToolTipStatus, OemResources.Instance.Server.ApplicationName, statusString));
                }
            }
        }

        private void Menu_Run_Click(object sender, EventArgs e)
        {
            // The icon does not change here; it follows the next state update for the service.
            AppMain.StartService();
        }

        private void Menu_Stop_Click(object sender, EventArgs e)
        {
            AppMain.StopService();
        }

        private void Menu_Exit_Click(object sender, EventArgs e)
        {
            // Ends the message loop, after which AppMain's ApplicationExit handler disposes this
            // control.
            _main.Exit();
        }

        private void Menu_ChangeEncryptionConfiguration_Click(object sender, EventArgs e)
        {
            AppMain.ChangeEncryptionConfiguration();
        }

        private void Menu_ChangeLicense_Click(object sender, EventArgs e)
        {
            AppMain.ChangeLicense();
        }

        private void Menu_Restore_Click(object sender, EventArgs e)
        {
            AppMain.Restore();
        }


        private void Menu_SelectBackupFolder_Click(object sender, EventArgs e)
        {
            AppMain.CreateSharedBackupFolder();
        }

        private void Menu_ChangeSystemRecoveryPassword_Click(object sender, EventArgs e)
        {
            AppMain.ChangeSystemRecoveryPassword();
        }

        private void Menu_EnterSystemRecoveryPassword_Click(object sender, EventArgs e)
        {
            AppMain.SetSystemRecoveryPassword();
        }

        private void Menu_Configure_Failover_Click(object sender, EventArgs e)
        {
            AppMain.ConfigureManagementServerFailover();
        }

        private void Menu_Help_Click(object sender, EventArgs e)
        {
            // Opens a named topic through the help singleton, which both AppMain and this
            // constructor initialize.
            VideoOS.Common.Controls.CorporateHelp.Instance.ShowHelpTopic("ServerTrayHelp");
        }

        private void Menu_About_Click(object sender, EventArgs e)
        {
            // Shown modally; the using block disposes the form once it closes.
            using (AboutForm form = new AboutForm())
            {
                form.ShowDialog();
            }
        }
        #endregion Event Handlers
    }
}
