/*
 * Runs a per-user tray process that watches one Windows service through a .NET Remoting proxy and
 * starts the Server.UACParts helper executable for each control action. Main uses a global named
 * event for two things: to refuse a second instance for the same user, and to let a later "-quit"
 * launch signal the running one, whose background thread then ends the message loop. The
 * constructor reads the port and poll period, then builds the remoting proxy, the tray icon and a
 * StateObserver that share one CachedServiceState. Observer events refresh the tray icon and feed
 * at most one status messages window, which a lock guards.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Net.Sockets;
using System.Reflection;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

using VideoOS.Common.Controls;
using VideoOS.Common.Integration;
using VideoOS.Common.Integration.ServiceController;
using VideoOS.Diagnostics.Logging;
using VideoOS.Server.Service.TrayController.Resources;
using System.Configuration;
using VideoOS.Common.EnvironmentServices;

namespace VideoOS.Server.Service.TrayController
{
    /// <summary>
    /// Maintains the main process and provides a tray icon for controlling the services.
    /// </summary>
    public class AppMain : IStatusMessagesFormManager
    {
        #region Private Fields

        /// <summary>
        /// Defaults used when the app settings keys are missing or do not parse. The constructor
        /// may overwrite them, since readonly fields can be assigned there.
        /// </summary>
        private readonly int _port = 6473;
        private readonly TimeSpan _pollPeriod = new TimeSpan(0, 0, 0, 0, 500);

        private TrayIconControl _trayIconControl;
        private IRemotingService _service;
        /// <summary>
        /// Guards creating, replacing and clearing _statusMessagesForm across the tray request
        /// handler, the form's close callback and Dispose.
        /// </summary>
        private object _statusMessagesFormLock = new object();
        private StateObserver _stateObserver;
        private ServiceController _serviceController;
        /// <summary>
        /// Volatile because OnStateUpdated reads it without taking the lock, while every write
        /// happens under the lock.
        /// </summary>
        private volatile StatusMessagesForm _statusMessagesForm;
        private CachedServiceState _cachedState;
        /// <summary>
        /// Shared by Main and WaitForExit. It is either opened from a running instance or created
        /// by this one, and stays null when neither succeeds.
        /// </summary>
        static private EventWaitHandle _waitHandle = null;
        /// <summary>
        /// The Global prefix puts the event in the global kernel namespace, so processes in every
        /// session resolve the same name.
        /// </summary>
        static private string _eventHandlerName = @"Global\VideoOS.Server.Service.TrayController";

        private global::Server.UACParts.ServerConfig _serverConfig;

        #endregion Private Fields

        #region Constructors

        /// <summary>
        /// Performs one-time processes that should be prformed upon application startup.
        /// </summary>
        /// <param name="args">Startup arguments</param>
        [STAThread]
        private static void Main(string[] args)
        {
            // Only opens the event. A non-null handle afterwards means some process, possibly in
            // another session, already created it.
            GetOrCreateEventWaitHandler(_eventHandlerName, false);

            // Only the first argument is checked, ignoring case; any further arguments are
            // ignored.
            if (args.Length > 0 && String.Compare(args[0], "-quit", true) == 0)
            {
                try
                {
                    // If no instance created the event, the handle is null and the quit launch
                    // just returns. Any failure to signal is swallowed, so this path always exits
                    // quietly.
                    _waitHandle?.Set(); //Signaling will make the AppMain.WaitForExit thread call exit itself.
                }
                catch (Exception)
                {
                }

                return;
            }

            var appExec = Assembly.GetExecutingAssembly().GetName().Name + ".exe";
            // A launch is refused only when the event exists and a process with the same
            // executable name belongs to the current user. Example: another user's tray process in
            // a different session holds the event, but the owner check returns false, so this
            // launch goes on and keeps the opened handle instead of creating one.
            if ((_waitHandle != null) && IsProcessRunningByCurrentUser(appExec))
            {
                MessageBox.Show(Text.MsgBoxOnlyOneInstanseAllowedPerUser,
                                Text.MsgBoxOnlyOneInstanceAllowedCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (_waitHandle == null)
            {
                // Creates the event that later launches open; the access rule is set in
                // GetOrCreateEventWaitHandler.
                GetOrCreateEventWaitHandler(_eventHandlerName, true);
            }

            // The returned instance need not be stored, because its ApplicationExit subscription
            // keeps it reachable while the message loop runs.
            Start();
            Application.EnableVisualStyles();
            // Runs a message loop with no main form. It ends when Application.Exit is called,
            // which Exit does for both the tray Exit item and the quit signal.
            Application.Run();
        }

        /// <summary>
        /// Runs on the background thread the constructor starts and blocks until a "-quit" launch
        /// sets the event, then exits the application. It relies on Main having set _waitHandle
        /// before Start.
        /// </summary>
        private static void WaitForExit(Object data)
        {
            AppMain app = data as AppMain;
            _waitHandle.WaitOne();
            app.Exit();
        }

        static void GetOrCreateEventWaitHandler(string eventHandlerName, bool create)
        {
            if (!create)
            {
                try
                {
                    // Asks only for modify and synchronize rights, the same rights the creation
                    // rule grants. If the event does not exist, the out parameter is null, and any
                    // exception is swallowed.
                    EventWaitHandle.TryOpenExisting(eventHandlerName, EventWaitHandleRights.Modify | EventWaitHandleRights.Synchronize, out _waitHandle);
                }
                catch
                {}
            }
            else
            {
                bool bCreatedNew = false;
                EventWaitHandleSecurity security = new EventWaitHandleSecurity();
                // Grants the world SID modify and synchronize rights, so processes of other users
                // and sessions can open and set the event.
                EventWaitHandleAccessRule rule = new EventWaitHandleAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), EventWaitHandleRights.Modify | EventWaitHandleRights.Synchronize, AccessControlType.Allow);
                security.AddAccessRule(rule);
                // Manual-reset and initially unsignaled. If an event with this name already
                // exists, the constructor opens that one instead of failing.
                _waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset, eventHandlerName, out bCreatedNew, security);
            }
        }

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = "The method only uses the filter string to find other local process running. Also, they do not parse the objects returned.")]
        public static bool IsProcessRunningByCurrentUser(string processName)
        {
            // Escapes backslashes and double quotes so the name can sit inside a quoted WQL string
            // literal; a null name becomes an empty string.
            var escapedProcessName = (processName ?? string.Empty).Replace(@"\", @"\\").Replace("\"", "\\\"");
            // Excludes this process by id, so only other copies of the executable count. Invariant
            // formatting keeps culture-specific characters out of the number.
            var queryString = FormattableString.Invariant($"Select * from Win32_Process Where Name = \"{escapedProcessName}\" AND ProcessId != \"{Process.GetCurrentProcess().Id}\"");
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(queryString))
            using (ManagementObjectCollection processList = searcher.Get())
            {

                foreach (ManagementObject process in processList)
                {
                    var ownerSID = new string[] { String.Empty };
                    // GetOwnerSid writes the SID string into the one-element argument array and
                    // returns 0 on success. Processes whose owner cannot be read return non-zero
                    // and are skipped.
                    int result = Convert.ToInt32(process.InvokeMethod("GetOwnerSid", ownerSID), CultureInfo.InvariantCulture);
                    if (result == 0)
                    {
                        var foundProcessOwnerSID = new SecurityIdentifier(ownerSID[0]);
                        var currentUserSID = WindowsIdentity.GetCurrent();

                        // SIDs are compared by value. The first match owned by the current user
                        // returns true; otherwise the method returns false after checking every
                        // match.
                        if (currentUserSID.User == foundProcessOwnerSID)
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Construct an instance to store the state and perform the application logic.
        /// </summary>
        public AppMain()
        {
            // Started first, so the wait for a quit signal is in place before the rest of
            // initialization.
            Thread thread = new Thread(WaitForExit);
            thread.IsBackground = true;
            thread.Start(this);

            #region Read Configurations
            try
            {
                // The settings are parsed in order. If the port parses but pollinterval is
                // missing, Get returns null and Int32.Parse throws, so the new port is kept with
                // the default 500 ms period.
                _port = Int32.Parse(ConfigurationManager.AppSettings.Get(@"traycontrollerport"));
                _pollPeriod = new TimeSpan(0, 0, 0, 0, Int32.Parse(ConfigurationManager.AppSettings.Get(@"pollinterval")));
            }
            catch (Exception)
            {
            }
            #endregion

            _serviceController = new ServiceController(OemResources.Instance.Server.ServiceName);
            _cachedState = new CachedServiceState();

            //
            // Create TCP channel.
            //
            ListDictionary properties = new ListDictionary();
            // A client-only channel using the binary formatter, registered before the proxies
            // below are created.
            TcpClientChannel channel = new TcpClientChannel(properties, new BinaryClientFormatterSinkProvider());
            ChannelServices.RegisterChannel(channel, false);

            // Activator.GetObject only builds a proxy and does not connect. So when IPv4 is
            // supported, _service is set here and the IPv6 branch does not run, even if nothing
            // listens on 127.0.0.1.
            if (Socket.OSSupportsIPv4)
                _service = (IRemotingService)Activator.GetObject(typeof(IRemotingService), $"tcp://127.0.0.1:{_port}/ServerService.rem");

            if (_service == null && Socket.OSSupportsIPv6)
                _service = (IRemotingService)Activator.GetObject(typeof(IRemotingService), $"tcp://[::1]:{_port}/ServerService.rem");

            //Force ENGLISH, because we can't perform translation of the below text yet and we want a readable file if parsing is needed.
            CultureName = "en-US";

            _serverConfig = new global::Server.UACParts.ServerConfig(new FileService());

            //
            // Configure log file location.
            //
            LogManager.ModifyLogParameter += LogManager_ModifyLogParameter;

            //
            // Initialize CorporateHelp
            //
            CorporateHelp.Instance.Initialize(_serverConfig.VmoServerName, _serverConfig.VmoServerPort, CultureName);

            // Created after _cachedState because UpdateSettings reads that cache right away, and
            // before the observer starts because the observer's event handlers call into the tray
            // control.
            _trayIconControl = new TrayIconControl(this);
            _trayIconControl.UpdateSettings();
            _trayIconControl.StatusMessagesFormRequested += OnStatusMessagesFormRequested;

            // The observer and the tray control share _cachedState, and the tray code locks its
            // SyncRoot while reading it.
            _stateObserver = new StateObserver(_service, _cachedState,
                new Type[]
                {
                    typeof(ServerServiceState),
                    typeof(CommunicationStatistics),
                    typeof(RecorderStatistics),
                    typeof(StatusMessageState)
                });
            //
            // Apply the configured port and polling period.
            //
            _stateObserver.Port = _port;
            // Port and period are assigned before Start, so Start sees the configured values
            // rather than the observer's own.
            _stateObserver.PollPeriod = _pollPeriod;
            _stateObserver.StateUpdated += OnStateUpdated;
            _stateObserver.StateInvalidated += OnStateInvalidated;
            _stateObserver.TimerTick += OnStateTimerTick;
            _stateObserver.Start();
        }
        #endregion Constructors

        #region Public Members

        /// <summary>
        /// Server Configuration
        /// </summary>
        public global::Server.UACParts.ServerConfig ServerConfig => _serverConfig;

        /// <summary>
        /// Culture name to use for general conversions where applicable.
        /// </summary>
        public string CultureName { get; private set; }

        /// <summary>
        /// RemotingService object
        /// </summary>
        public IRemotingService IRemotingService
        {
            get
            {
                return _service;
            }
        }

        /// <summary>
        /// Gets remoting port
        /// </summary>
        public int Port => _port;

        /// <summary>
        /// Gets the cached service state.
        /// </summary>
        public CachedServiceState CachedStateFirstInstance => _cachedState;

        /// <summary>
        /// Launch the external operation for starting the servers.
        /// </summary>
        public static void StartService()
        {
            // This and the actions below start the helper with a fixed command word and return
            // without waiting for it to finish.
            RunUACParts("START");
        }

        /// <summary>
        /// Launch the external operation for stopping the servers.
        /// </summary>
        public static void StopService()
        {
            RunUACParts("STOP");
        }

        /// <summary>
        /// Shows the ChangeEncryptionConfiguration form
        /// </summary>
        public static void ChangeEncryptionConfiguration()
        {
            RunUACParts("CHANGEENCRYPTIONCONFIGURATION");
        }

        /// <summary>
        /// Launch the external operation for changing the license.
        /// </summary>
        public static void ChangeLicense()
        {
            RunUACParts("CHANGELICENSE");
        }

        /// <summary>
        /// Launch the external operation for selecting the backup folder.
        /// </summary>
        public static void CreateSharedBackupFolder()
        {
            RunUACParts("RESTOREBACKUPFOLDER");
        }

        /// <summary>
        /// Launch the external operation for performing a restore.
        /// </summary>
        public static void Restore()
        {
            RunUACParts("RESTORE");
        }

        /// <summary>
        /// Launch the external operation for entering the system recovery password.
        /// </summary>
        public static void SetSystemRecoveryPassword()
        {
            RunUACParts("SETSYSTEMRECOVERYPASSWORD");
        }

        /// <summary>
        /// Launch the external operation for resetting the system recovery password.
        /// </summary>
        public static void ChangeSystemRecoveryPassword()
        {
            RunUACParts("CHANGESYSTEMRECOVERYPASSWORD");
        }

        /// <summary>
        /// Launch the configuration wizard for management server failover.
        /// </summary>
        public static void ConfigureManagementServerFailover()
        {
            RunUACParts("CONFIGUREMANAGEMENTSERVERFAILOVER");
        }
        #endregion Public Members

        #region Methods

        internal static void RunUACParts(string commandName)
        {
            Process uacPartsProcess = new Process();
            // The UACParts executable is expected in the same folder as this assembly.
            uacPartsProcess.StartInfo.FileName = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) +
                "\\Server.UACParts.exe";
            // The command word is the whole argument string.
            uacPartsProcess.StartInfo.Arguments = commandName;
            try
            {
                uacPartsProcess.Start();
            }
            catch (Win32Exception w)
            {
                // Other Win32 start failures, such as a missing helper file, are shown in a
                // message box. Exceptions of other types reach the menu handler that called this.
                if (w.NativeErrorCode != 1223)
                {
                    // 1223 is UAC declined
                    MessageBox.Show(w.Message, Text.MsgBoxUacErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Start the main controller process.
        /// </summary>
        /// <returns>the main controller process object</returns>
        private static AppMain Start()
        {
            AppMain appMain = new AppMain();
            // Hooked so that Dispose runs when the message loop ends.
            Application.ApplicationExit += appMain.Application_ApplicationExit;
            return appMain;
        }

        /// <summary>
        /// Exit the main controller process.
        /// </summary>
        public void Exit()
        {
            Application.Exit();
        }

        private void Application_ApplicationExit(object sender, EventArgs e)
        {
            Dispose();
        }

        /// <summary>
        /// Dispose the main controller process.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Dispose the main controller process.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Hides the tray icon and disposes the observer first. The status form is then
                // closed and cleared under the lock, so a request running at the same time cannot
                // recreate it halfway through.
                _trayIconControl.Dispose();
                _stateObserver.Dispose();
                lock (_statusMessagesFormLock)
                {
                    _statusMessagesForm?.CloseForm();
                    _statusMessagesForm = null;
                }
            }
        }

        private void LogManager_ModifyLogParameter(object sender, LogManager.LogInitializeParameterEventArgs e)
        {
            if (e.LogType == "File")
            {
                // Example: a Value2 of "~/Logs/Tray.log" becomes "\Logs\Tray.log", which counts as
                // rooted. Trimming gives "Logs\Tray.log", which lands under the common application
                // data folder. A drive path such as "D:\x.log" keeps its root, and Path.Combine
                // returns it unchanged.
                if (e.Key == "Filename" || e.Key == "Archive")
                {
                    string filename = (string)e.Value2;
                    filename = filename.Replace("~", "").Replace("/", @"\");
                    if (Path.IsPathRooted(filename))
                        filename = filename.TrimStart(@"\".ToCharArray());
                    e.Value = Path.Combine(OemResources.Instance.Server.CommonApplicationDataFolder, filename);
                }
            }
        }

        private void OnStateUpdated(object sender, StateUpdatedEventArgs e)
        {
            // Only ServerServiceState updates change the icon and tooltip. Every update, of any
            // type, is passed on to an open status form.
            if (e.ObjectType == typeof(ServerServiceState))
            {
                _trayIconControl.UpdateSettings();
            }
            // The null-conditional reads the volatile field once, so clearing it at the same
            // moment cannot lead to a call on null between the check and the use.
            _statusMessagesForm?.UpdateState(e);
        }

        private void OnStateInvalidated(object sender, StateInvalidatedEventArgs e)
        {
            // Invalidation also redraws the icon and tooltip from whatever the cache now holds.
            _trayIconControl.UpdateSettings();
        }

        private void OnStateTimerTick(object sender, EventArgs e)
        {
        }

        private void OnStatusMessagesFormRequested(object sender, EventArgs e)
        {
            // At most one status form exists. A repeat request restores and activates the existing
            // form instead of opening another.
            lock (_statusMessagesFormLock)
            {
                if (_statusMessagesForm == null)
                {
                    _statusMessagesForm = new StatusMessagesForm(this, 1);
                    _statusMessagesForm.Icon = OemResources.Instance.Server.ServerIcon;
                    _statusMessagesForm.Text = Properties.Resources.StatusMessagesFormTitle;

                    _statusMessagesForm.Show();
                    _statusMessagesForm.BringToFront();
                }
                else
                {
                    _statusMessagesForm.WindowState = FormWindowState.Normal;
                    _statusMessagesForm.Activate();
                }
            }
        }

        /// <summary>
        /// Invoked when the log form closes.
        /// </summary>
        public void FormClosing()
        {

            lock (_statusMessagesFormLock)
            {
                // Clearing the field lets the next tray request create a new form.
                _statusMessagesForm = null;
            }
        }

        /// <summary>
        /// Gets the cached service state.
        /// </summary>
        /// <returns>the cached state object</returns>
        public CachedServiceState GetCachedState(int instance)
        {
            // The same single cache is returned for any instance number.
            return _cachedState;
        }
        #endregion Methods
    }
}
