/*
 * Puts a tray icon and context menu on the recorder service. The icon and tooltip show the first
 * instance's cached state, and the menu can start or stop instances, show status messages, change
 * settings, launch Server Configurator, show the about box and exit. Start, stop and settings work
 * by launching a helper executable with an argument string. The settings run and the Server
 * Configurator process are kept in fields, so a second launch is refused while one is still
 * running, and Dispose closes them. Menu enablement is recomputed from AppMain's cached states
 * each time the menu pops up. The owner must call UpdateSettings to give the icon its image and
 * tooltip.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using VideoOS.Common.Integration;
using VideoOS.Recorder.Service.TrayController.Resources;
using VideoOS.Utilities.WinFormsExtensions;
using ServiceController = VideoOS.Common.Integration.ServiceController;
namespace VideoOS.Recorder.Service.TrayController
{
	/// <summary>
	/// Contains control special for the tray icon.
	/// </summary>
	public class TrayIconControl
	{
		#region Private fields

		private AppMain _main = null;
		private NotifyIcon _notifyIcon = null;
		private ContextMenu _contextMenu = null;
		private MenuItem _runMenuItem = null;
		private MenuItem _stopMenuItem = null;
		private MenuItem _settingsMenuItem = null;
		private MenuItem _settingsMenuItemSep = null;
		private MenuItem _messageMenuItem = null;
		private MenuItem _exitMenuItem = null;
		private MenuItem _aboutMenuItem = null;
		private MenuItem _registerMenuItem = null;

		/// <summary>
		/// Icons for each service state, fetched once from the OEM resources and swapped in by
		/// UpdateSettings.
		/// </summary>
		private System.Drawing.Icon _indeterminateIcon = null;
		private System.Drawing.Icon _startingIcon = null;
		private System.Drawing.Icon _runningIcon = null;
		private System.Drawing.Icon _runningDisconnectedIcon = null;
		private System.Drawing.Icon _stoppingIcon = null;
		private System.Drawing.Icon _stoppedIcon = null;

		/// <summary>
		/// Owns the NotifyIcon, so disposing this container also disposes the icon.
		/// </summary>
		private System.ComponentModel.Container _components = new System.ComponentModel.Container();
		/// <summary>
		/// Guards UpdateSettings and is taken before the cached state's SyncRoot there.
		/// </summary>
		private object _membersLock = new object();
		/// <summary>
		/// Number of service instances; above 1 the start and stop items become submenus with one
		/// entry per instance plus an "All" entry.
		/// </summary>
		private int instanceCount = 0;
		/// <summary>
		/// Helper process kept only for a settings run; while it is alive, start, stop and settings
		/// clicks are ignored.
		/// </summary>
		private Process _uacProcess = null;
		/// <summary>
		/// Server Configurator process kept so a second Register click does nothing while it runs.
		/// </summary>
		private Process _svrCfgProcess = null;		            
		#endregion

		#region Events

		/// <summary>
		/// Raises the event which requests that the status messages form should be shown.
		/// </summary>
		public event EventHandler StatusMessagesFormRequested = null;

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the TrayIconControl.
		/// </summary>
		/// <param name="main">The main class of the application.</param>
		/// <param name="instanceCount">number of instances of the service - determines how many options will be in a menu pick list</param>
		public TrayIconControl(AppMain main, int instanceCount)
		{
			this.instanceCount = instanceCount;
			this._main = main;

			// Each icon is fetched once here rather than looked up on every status change.
			this._indeterminateIcon = VideoOS.Common.Integration.OemResources.Instance.Recorder.TrayIconIndeterminate;
			this._startingIcon = VideoOS.Common.Integration.OemResources.Instance.Recorder.TrayIconStarting;
			this._runningIcon = VideoOS.Common.Integration.OemResources.Instance.Recorder.TrayIconRunning;
			this._runningDisconnectedIcon = VideoOS.Common.Integration.OemResources.Instance.Recorder.TrayIconRunningDisconnected;
			this._stoppingIcon = VideoOS.Common.Integration.OemResources.Instance.Recorder.TrayIconStopping;
			this._stoppedIcon = VideoOS.Common.Integration.OemResources.Instance.Recorder.TrayIconStopped;

			// These items are built once and re-added by CreateContextMenu; the start and stop
			// items are rebuilt there instead because their shape depends on instanceCount.
			this._messageMenuItem = new MenuItem(Resources.Menu.MenuShowStatusMessages, new EventHandler(OnMenuStatusMessages));
			this._settingsMenuItem = new MenuItem(Resources.Menu.MenuChangeRecorderSettings, new EventHandler(OnMenuSettings));
            this._registerMenuItem = new MenuItem(Resources.Menu.MenuRegister, new EventHandler(OnMenuRegister));
			this._settingsMenuItemSep = new MenuItem(Resources.Menu.Separator);
			this._aboutMenuItem = new MenuItem(Resources.Menu.MenuAbout, new EventHandler(OnMenuAbout));
			this._exitMenuItem = new MenuItem(Resources.Menu.MenuExit, new EventHandler(OnMenuExit));
			this._contextMenu = new ContextMenu();
			CreateContextMenu();
			
			// No image is assigned here, so the tray shows nothing useful until UpdateSettings
			// sets Icon from the cached state.
			this._notifyIcon = new System.Windows.Forms.NotifyIcon(this._components);
			this._notifyIcon.Visible = false;
			this._notifyIcon.DoubleClick += new System.EventHandler(this.OnNotifyIconDoubleClick);
			this._notifyIcon.Visible = true;

			this._notifyIcon.ContextMenu = this._contextMenu;
		}
		/// <summary>
		/// All informational and error boxes here share this caption, with only an OK button.
		/// </summary>
		static void ShowMessageBox(string txt, MessageBoxIcon icon)
		{
			System.Windows.Forms.MessageBox.Show(
				txt,
				OemResources.Instance.Recorder.StartMenuShortcutTrayControllerDisplayName,
				MessageBoxButtons.OK,
				icon, 
				MessageBoxDefaultButton.Button1,
				(MessageBoxOptions)0);
		}

		/// <summary>
		/// Tags tell the click handlers which instance was chosen: 1..instanceCount for a submenu
		/// entry, -1 for "All", and 0 for the single-instance items. For example, with
		/// instanceCount 3 each submenu holds items tagged 1, 2, 3 and then -1.
		/// </summary>
		private void CreateContextMenu()
		{
			// Clearing first lets this method rebuild the menu without duplicating entries.
			_contextMenu.MenuItems.Clear();
			// if more than one instance, create start & stop submenues
			if(instanceCount > 1)
			{
				_runMenuItem = new MenuItem(Resources.Menu.MenuStartService);
				_stopMenuItem = new MenuItem(Resources.Menu.MenuStopService);

				// Submenu index i-1 holds instance i, which OnContextMenuPopup relies on when it
				// indexes MenuItems by zero-based instance.
				for(int i=1; i<=instanceCount;i++)
				{
					MenuItem miStart = new MenuItem(string.Format(Resources.Menu.Instance, i), new EventHandler(OnMenuRun));
					miStart.Tag = i;
					_runMenuItem.MenuItems.Add(miStart);

					MenuItem miStop = new MenuItem(string.Format(Resources.Menu.Instance, i), new EventHandler(OnMenuStop));
					miStop.Tag = i;
					_stopMenuItem.MenuItems.Add(miStop);
				}

				MenuItem miStartAll = new MenuItem(Resources.Menu.All, new EventHandler(OnMenuRun));
				miStartAll.Tag = -1;
				_runMenuItem.MenuItems.Add(miStartAll);

				MenuItem miStopAll = new MenuItem(Resources.Menu.All, new EventHandler(OnMenuStop));
				miStopAll.Tag = -1;
				_stopMenuItem.MenuItems.Add(miStopAll);

				_contextMenu.MenuItems.Add(_runMenuItem);
				_contextMenu.MenuItems.Add(_stopMenuItem);
			}
			else // one instance, just start and stop
			{
				_runMenuItem = new MenuItem(Resources.Menu.MenuStartService, new EventHandler(OnMenuRun));
				_runMenuItem.Tag = 0;
				_stopMenuItem = new MenuItem(Resources.Menu.MenuStopService, new EventHandler(OnMenuStop)); 
				_stopMenuItem.Tag = 0;

				_contextMenu.MenuItems.Add(_runMenuItem);
				_contextMenu.MenuItems.Add(_stopMenuItem);
			}
			_contextMenu.MenuItems.Add(Resources.Menu.Separator);
			_contextMenu.MenuItems.Add(_messageMenuItem);
			_contextMenu.MenuItems.Add(Resources.Menu.Separator);
			_contextMenu.MenuItems.Add(_settingsMenuItem);
		    _contextMenu.MenuItems.Add(_registerMenuItem);
			_contextMenu.MenuItems.Add(_settingsMenuItemSep);
			_contextMenu.MenuItems.Add(_aboutMenuItem);
			_contextMenu.MenuItems.Add(_exitMenuItem);

			// Removing before adding keeps exactly one Popup subscription even if the menu is
			// rebuilt.
			_contextMenu.Popup -= new EventHandler(OnContextMenuPopup);
			_contextMenu.Popup += new EventHandler(OnContextMenuPopup);
		}

        #endregion

        #region Destructor and Idispose
        /// <summary>
        /// Disposes the object.
        /// </summary>
        public void Dispose()
		{
			this.Dispose(true);
		}

		/// <summary>
		/// Disposes the object.
		/// </summary>
		/// <param name="disposing"><c>true</c> if called by user code; <c>false</c> if called by finalizer.</param>
		protected virtual void Dispose(bool disposing)
		{
			// With disposing false nothing is released.
			if (disposing)
			{
				this._notifyIcon.Visible = false;
				if (this._components != null)
				{
					this._components.Dispose();
				}
				// make sure no UAC or Server Configurator process is running
				if(_uacProcess != null)
				{
					// Refresh is needed so HasExited reflects the current process state. The
					// process is first asked to close its main window, and is killed only if it is
					// still running after one second.
					_uacProcess.Refresh();
					if (!_uacProcess.HasExited)
					{
						_uacProcess.CloseMainWindow();
						if(!_uacProcess.WaitForExit(1000))
							_uacProcess.Kill();
					}
					_uacProcess.Dispose();
					_uacProcess = null;
				}
				if(_svrCfgProcess != null)
				{
					_svrCfgProcess.Refresh();
					if (!_svrCfgProcess.HasExited)
					{
						_svrCfgProcess.CloseMainWindow();
						if(!_svrCfgProcess.WaitForExit(1000))
							_svrCfgProcess.Kill();
					}
					_svrCfgProcess.Dispose();
					_svrCfgProcess = null;
				}

			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Raises the <see cref="StatusMessagesFormRequested"/> event.
		/// </summary>
		protected virtual void OnStatusMessagesFormRequested()
		{
            // Passes null rather than EventArgs.Empty, so handlers must not rely on the argument.
            StatusMessagesFormRequested?.Invoke(this, null);
        }

		/// <summary>
		/// Recomputes the enabled state of every start and stop entry from each instance's cached
		/// status just before the menu is shown.
		/// </summary>
		private void OnContextMenuPopup(object sender, EventArgs e)
		{
			// this menu is always called from external thread - lock to avoid issues
			// IMPORTANT SYNC WARNING
			lock(_main.CachedStateFirstInstance.SyncRoot)
			{
				bool enabled = true;
					// ms = run selection; rs = stop selection
					_settingsMenuItem.Visible = _registerMenuItem.Visible = _settingsMenuItemSep.Visible = enabled;

				// With a single instance the loop works on the top-level items themselves. With
				// several, it works on submenu entry i, which is instance i+1. The trailing "All"
				// entries are never touched and stay enabled.
				for(int i=0; i<instanceCount;i++)
				{
					// set Start menu item selection
					MenuItem ms  = _runMenuItem;
					if(ms.IsParent)
						ms = ms.MenuItems[i];

					// set Stop menu item selection
					MenuItem rs  = _stopMenuItem;
					if(rs.IsParent)
						rs = rs.MenuItems[i];

					// Running, for example, disables Start and enables Stop. Unknown enables both,
					// and any status not listed disables both.
					switch (_main.GetCachedState(i).BasicRecorderServiceState.ServiceStatus)
					{
						case ServiceController.ServiceStatus.StartPending:
							ms.Enabled = false;
							rs.Enabled = true;
							break;
						case ServiceController.ServiceStatus.Running:
							ms.Enabled = false;
							rs.Enabled = true;
							break;
						case ServiceController.ServiceStatus.StopPending:
							ms.Enabled = false;
							rs.Enabled = false;
							break;
						case ServiceController.ServiceStatus.Stopped:
							ms.Enabled = true;
							rs.Enabled = false;
							break;
						case ServiceController.ServiceStatus.Unknown:
							ms.Enabled = true;
							rs.Enabled = true;
							break;
						default:
							ms.Enabled = false;
							rs.Enabled = false;
							break;
					}
				}
			}
		}

		private void OnNotifyIconDoubleClick(object sender, EventArgs e)
		{
			OnStatusMessagesFormRequested();
		}

		private void OnMenuStatusMessages(object sender, EventArgs e)
		{
			OnStatusMessagesFormRequested();
		}

		/// <summary>
		/// Updates the icon and tool tip text based on the current settings.
		/// </summary>
		public void UpdateSettings()
		{
			// Only the first instance's state decides the icon and tooltip, even when several
			// instances exist.
			lock(this._membersLock)
			{
				string statusString = "";
				// IMPORTANT SYNC WARNING
				// Most garanteed to be called from external thread - so lock to ensure data consistency
				lock(_main.CachedStateFirstInstance.SyncRoot)
				{
					switch (_main.CachedStateFirstInstance.BasicRecorderServiceState.ServiceStatus)
					{
						case ServiceController.ServiceStatus.Unknown:
							this._notifyIcon.Icon = _indeterminateIcon;
							statusString = Resources.Text.TrayIconServiceStatusIndeterminate;
							break;
						case ServiceController.ServiceStatus.Running:
							// The running icon is used only when connected. Reconnecting and any
							// other connect status share the disconnected icon and differ only in
							// their text.
							if (_main.CachedStateFirstInstance.BasicRecorderServiceState.ConnectStatus == ServiceController.ConnectStatus.Connected)
							{
								statusString = Resources.Text.TrayIconServiceStatusRunning;
								this._notifyIcon.Icon = _runningIcon;
							}
							else if (_main.CachedStateFirstInstance.BasicRecorderServiceState.ConnectStatus == ServiceController.ConnectStatus.Reconnecting)
							{
								statusString = Resources.Text.TrayIconServiceStatusRunningReconnecting;
								this._notifyIcon.Icon = _runningDisconnectedIcon;
							}
							else
							{
								statusString = Resources.Text.TrayIconServiceStatusRunningDisconnected;
								this._notifyIcon.Icon = _runningDisconnectedIcon;
							}
							break;
						case ServiceController.ServiceStatus.Stopped:
							this._notifyIcon.Icon = _stoppedIcon;
							statusString = Resources.Text.TrayIconServiceStatusStopped;
							break;
						case ServiceController.ServiceStatus.StartPending:
							this._notifyIcon.Icon = _startingIcon;
							statusString = Resources.Text.TrayIconServiceStatusStartPending;
							break;
						case ServiceController.ServiceStatus.StopPending:
							this._notifyIcon.Icon = _stoppingIcon;
							statusString = Resources.Text.TrayIconServiceStatusStopPending;
							break;
						// An unlisted status shows the stopped icon and leaves the status part of
						// the tooltip empty.
						default:
							this._notifyIcon.Icon = _stoppedIcon;
							break;
					}

					// The tooltip combines the OEM application name with the status text through
					// the TrayIconToolTipStatus format.
					this._notifyIcon.SetText(string.Format(Resources.Text.TrayIconToolTipStatus,
						OemResources.Instance.Recorder.ApplicationName, statusString));
					return;
				}
			}
		}

		/// <summary>
		/// Clicks are dropped while a settings helper is still running, so start requests cannot
		/// overlap a settings change.
		/// </summary>
		private void OnMenuRun(object sender, EventArgs e)
		{
			if (UacProcessRunningSettings())
			{
				return;
			}
			// Tag -1 is the "All" entry. The loop uses 1-based instance numbers for StartService
			// but zero-based indexes for GetCachedState, so i=1 checks cached state 0.
			if ((int)((MenuItem)sender).Tag == -1)
			{
				// only start service instances that are stopped
				for(int i=1; i <= instanceCount; i++)
				{
					if(this._main.GetCachedState(i-1).BasicRecorderServiceState.ServiceStatus == ServiceController.ServiceStatus.Stopped)
						StartService(i);
				}
			}
			else			// start selected service instance
				StartService((int)((MenuItem)sender).Tag);
		}

		/// <summary>
		/// Starts specifed service and instance
		/// </summary>
		/// <param name="instance">instance of the service to start</param>
		public void StartService(int instance)
		{
            // Instance 0 or 1 sends "start" with no number, and higher instances send one less.
            // For example, instance 3 becomes "start 2". The process is not kept, so start
            // requests are not tracked afterwards.
            StartUacProcess(string.Format("start{0}", (instance > 1) ? " " + (instance - 1).ToString(System.Globalization.CultureInfo.InvariantCulture) : ""), false);
		}
		
		/// <summary>
		/// Handled like OnMenuRun, except that "All" skips instances already stopped or stopping.
		/// </summary>
		private void OnMenuStop(object sender, EventArgs e)
		{
			if (UacProcessRunningSettings())
			{
				return;
			}
			if ((int)((MenuItem)sender).Tag == -1)
			{
				// don't stop service instances that have already been stopped
				for(int i=1; i <= instanceCount; i++)
				{
					if(this._main.GetCachedState(i-1).BasicRecorderServiceState.ServiceStatus != ServiceController.ServiceStatus.Stopped &&
						this._main.GetCachedState(i-1).BasicRecorderServiceState.ServiceStatus != ServiceController.ServiceStatus.StopPending)
						StopService(i);
				}
			}
			else			// stop selected service instance
				StopService((int)((MenuItem)sender).Tag);
		}

		/// <summary>
		/// Stops specified instance of recorder service
		/// </summary>
		/// <param name="instance">instance of the service to stop</param>
		public void StopService(int instance)
		{
			// do not stop the service if DatabaseRebuildInProgress attribute is set until after user
			// has gotten a chance to confirm.
			if (_main.TryGetSettingFromRecorderService(instance, "DatabaseRebuildInProgress", out string databaseRebuildFlag))
			{
				// If the setting is missing or not a boolean, the stop goes ahead without asking.
				// Only a parsed true value leads to the Yes/No prompt.
				if (Boolean.TryParse(databaseRebuildFlag, out bool rebuildInProgress))
				{
					if (rebuildInProgress)
					{
						DialogResult 	confirm = System.Windows.Forms.MessageBox.Show(Resources.Text.MsgBoxConfirmStopServiceDuringDatabaseRebuild, Resources.Text.MsgBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
						if (confirm != DialogResult.Yes)
                        {
							return;
						}
						// otherwise fall through and stop service
					}
				}
			}
				
			// Uses the same argument numbering as StartService, so instance 2 becomes "stop 1".
			StartUacProcess(string.Format("stop{0}", (instance > 1) ? " " + (instance - 1).ToString(System.Globalization.CultureInfo.InvariantCulture) : ""), false);
		}

		/// <summary>
		/// Settings may only change when every instance is stopped. The helper receives the
		/// instance count, not a single instance number.
		/// </summary>
		private void OnMenuSettings(object sender, EventArgs e)
		{
			if (UacProcessRunningSettings())
			{
				return;
			}
			// this menu is always called from external thread - lock to avoid issues
			// IMPORTANT SYNC WARNING
			lock(_main.CachedStateFirstInstance.SyncRoot)
			{
				if (!this._main.AllInstancesStopped())
				{
					string message = Resources.Text.MsgBoxSettingsChangeNotPossibleUntilStopped;
					ShowMessageBox(message, MessageBoxIcon.Information);
					return;
				}
			}
			// saveProcess is true here, so this helper stays in _uacProcess and blocks further
			// start, stop and settings clicks until it exits.
			StartUacProcess(string.Format("settings {0}", instanceCount.ToString(CultureInfo.InvariantCulture)), true);
		}

		private void OnMenuRegister(object sender, EventArgs e)
		{
			if (ServerConfiguratorProcessRunning())
			{
				return;
			}
			// A missing executable or a failed launch is reported by StartServerConfigurator
			// itself.
			StartServerConfigurator();
        }

		private void OnMenuExit(object sender, EventArgs e)
		{
			// Shutdown is left to AppMain.
			this._main.Exit();
		}

		private void OnMenuAbout(object sender, EventArgs e)
		{
			// The about form is modal and disposed as soon as it closes.
			using (AboutForm theAboutForm = new AboutForm())
			{
				theAboutForm.ShowDialog();
			}
		}

		/// <summary>
		/// Launches the helper with the given arguments. When saveProcess is true, ownership of the
		/// Process passes to _uacProcess; otherwise it is disposed as soon as it has started.
		/// </summary>
		private void StartUacProcess(string uacArguments, bool saveProcess)
		{
			Process process = null;
			try
			{
				process = new Process();
				// The helper sits beside this assembly, as the Server Configurator path is also
				// taken from Location.
				process.StartInfo.FileName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Recorder.UACParts.exe";
				process.StartInfo.Arguments = uacArguments;
				process.Start();

				if(saveProcess)
				{
					_uacProcess = process;
					process = null;
				}
				return;
			}
			catch (Win32Exception win32Exception)
			{
				// This one native error code ends the action silently. Any other Win32 failure
				// shows its message in an information box.
				if (win32Exception.NativeErrorCode == 0x4c7)
				{
					return;
				}
				string message = win32Exception.Message;
				ShowMessageBox(message, MessageBoxIcon.Information);
				return;
			}
			finally
			{
				// process is null only after being handed to _uacProcess. In every other case, a
				// failed start included, it is disposed here.
				if(process != null)
				{
					process.Dispose();
					process = null;
				}
			}
		}

		/// <summary>
		/// Reports whether a kept settings helper is still alive. Once it has exited it is disposed
		/// and cleared, so the next check returns false without touching it.
		/// </summary>
		private bool UacProcessRunningSettings()
		{
			bool alreadyRunning = false;
			if (this._uacProcess != null)
			{
				this._uacProcess.Refresh();
				if (!this._uacProcess.HasExited)
				{
					alreadyRunning = true;
				}
				else
				{
					this._uacProcess.Dispose();
					this._uacProcess = null;
				}
			}
			return alreadyRunning;
		}

		private void StartServerConfigurator()
        {
            // GetFullPath resolves the "..", so an assembly in X\Recorder finds X\Server
            // Configurator\ServerConfigurator.exe.
            string serverConfiguratorDir = Path.GetFullPath(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\..\Server Configurator");
            string server = Path.Combine(serverConfiguratorDir, @"ServerConfigurator.exe");

            // Check if file exists
            if (!File.Exists(server))
            {
                string message = Resources.Text.MsgBoxServerConfiguratorApplicationNotFound;
                ShowMessageBox(message, MessageBoxIcon.Error);
                return;
            }

            Process process = null;
            try
            {
                process = new Process();
                process.StartInfo.FileName = server;
                process.Start();

                // Unlike StartUacProcess, every successful launch is kept, which lets
                // ServerConfiguratorProcessRunning and Dispose see it.
                _svrCfgProcess = process;
                process = null;
                
                return;
            }
            catch (Win32Exception win32Exception)
            {
                // Handled the same way as in StartUacProcess: that native code returns silently
                // and any other error shows its message.
                if (win32Exception.NativeErrorCode == 0x4c7)
                {
                    return;
                }
                string message = win32Exception.Message;
                ShowMessageBox(message, MessageBoxIcon.Information);
                return;
            }
            finally
            {
                if (process != null)
                {
                    process.Dispose();
                }
            }
        }

        /// <summary>
        /// Works like UacProcessRunningSettings, but for the Server Configurator process.
        /// </summary>
        private bool ServerConfiguratorProcessRunning()
		{
			bool alreadyRunning = false;
			if (_svrCfgProcess != null)
			{
				_svrCfgProcess.Refresh();
				if (!_svrCfgProcess.HasExited)
				{
					alreadyRunning = true;
				}
				else
				{
					_svrCfgProcess.Dispose();
					_svrCfgProcess = null;
				}
			}
			return alreadyRunning;
		}


        #endregion
    }
}
