using System;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.Management;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Versioning;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;

using VideoOS.Common.Controls;
using VideoOS.Common.Integration;
using VideoOS.Common.Integration.ServiceController;

namespace VideoOS.Recorder.Failover.Service.TrayController
{
    /// <summary>
    /// Main class controlling the application
    /// </summary>
    public class AppMain : IStatusMessagesFormManager
    {
        private static EventWaitHandle _waitHandle = null;
        private static string _eventHandlerName = @"Global\VideoOS.Failover.Service.TrayController";
        private TrayIconControl _trayIconControl;
        private StateObserver _stateObserver;
        private IRemotingService _service;
        private volatile StatusMessagesForm _statusMessagesForm;

        /// <summary>
        /// Application main entry point
        /// </summary>
        /// <param name="args"></param>
        [STAThread]
        static void Main(string[] args)
        {
            // Only opens an existing event here; a null handle afterwards means no instance has
            // created it yet.
            GetOrCreateEventWaitHandler(_eventHandlerName, false);

            // -Quit means signal the running process to exit
            // otherwise...
            //  if user (questioning) process is already running, warn them
            //  if not, start tray-icon for this user

            if (args.Length > 0 && String.Equals(args[0], "-quit", StringComparison.OrdinalIgnoreCase))
            {
                // A failed Set is swallowed so a quit request never shows an error to the user.
                try
                {
                    if (_waitHandle != null)
                    {
                        _waitHandle.Set();
                    }
                }
                catch (Exception)
                {
                }
            }
            else
            {
                string exeName = Assembly.GetExecutingAssembly().GetName().Name + ".exe";
                // The event is global, so another user's instance may have created it; the
                // per-user process check decides whether this user already runs one.
                if (_waitHandle == null || !IsProcessRunningByCurrentUser(exeName))
                {
                    if (_waitHandle == null)
                    {
                        // Created only when opening failed; otherwise this instance shares the
                        // handle that already exists.
                        GetOrCreateEventWaitHandler(_eventHandlerName, true);
                    }

                    Start();

                    Application.EnableVisualStyles();
                    // Runs a message loop with no main form, so the process lives until
                    // Application.Exit is called.
                    Application.Run();
                }
                else
                {
                    MessageBox.Show(Resources.Text.MsgBoxOnlyOneInstanseAllowedPerUser, Resources.Text.MsgBoxOnlyOneInstanceAllowedCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Create a new global waithandle or open a previous one with the same name.
        /// </summary>
        /// <param name="eventHandlerName">Name to create/open handle for</param>
        /// <param name="create">If true, create new handle, if false open previous</param>
        private static void GetOrCreateEventWaitHandler(string eventHandlerName, bool create)
        {
            if (!create)
            {
                try
                {
                    // Requests only Modify and Synchronize, the same rights the created event
                    // grants to everyone, so opening can succeed across users.
                    EventWaitHandle.TryOpenExisting(eventHandlerName, EventWaitHandleRights.Modify | EventWaitHandleRights.Synchronize, out _waitHandle);
                }
                catch
                {

                }
            }
            else
            {
                bool createNew = false;
                EventWaitHandleSecurity security = new EventWaitHandleSecurity();
                // Grants Everyone rights to set and wait, so a quit launch by any user can signal
                // the event.
                EventWaitHandleAccessRule rule = new EventWaitHandleAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                    EventWaitHandleRights.Modify | EventWaitHandleRights.Synchronize,
                    AccessControlType.Allow);
                security.AddAccessRule(rule);
                // Manual reset keeps the event signalled once set, so any instance waiting on it
                // is released.
                _waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset, eventHandlerName, out createNew, security);
            }
        }

        /// <summary>
        /// Check if there is already a process running with a given name, for the current user, excluding the currently running process (itself)
        /// </summary>
        /// <param name="processName">Name including .exe</param>
        /// <returns>True if process is running</returns>
        [ResourceExposure(ResourceScope.None)]
        [ResourceConsumption(ResourceScope.Machine, ResourceScope.Machine)]
        public static bool IsProcessRunningByCurrentUser(string processName)
        {
            // Excludes this process id, so a fresh launch does not count itself.
            string query = FormattableString.Invariant($"Select * from Win32_Process Where Name = \"{processName}\" AND ProcessId != \"{Process.GetCurrentProcess().Id}\"");

            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
            using (ManagementObjectCollection processList = searcher.Get())
            {
                foreach (ManagementObject obj in processList)
                {
                    string[] argList = new string[] { string.Empty };
                    // GetOwnerSid fills argList[0] with the SID string; a nonzero return leaves it
                    // unset, so that process is skipped.
                    int returnVal = Convert.ToInt32(obj.InvokeMethod("GetOwnerSid", argList), CultureInfo.InvariantCulture);
                    if (returnVal == 0)
                    {
                        SecurityIdentifier owner = new SecurityIdentifier(argList[0]);
                        WindowsIdentity currentUser = WindowsIdentity.GetCurrent();
                        // Each process with a readable owner is compared until one belongs to
                        // this user.
                        if (currentUser.User == owner)
                        {
                            return true;
                        }
                        else
                        {
                            //Process with same name is running but cannot be owned by same user as current process since its a different owner SID
                            continue;
                        }
                    }
                }
            }

            return false;
        }

        private static void WaitForExit(object data)
        {
            AppMain app = data as AppMain;
            // Blocks until a "-quit" launch sets the event, then ends the message loop.
            _waitHandle.WaitOne();
            app.Exit();
        }

        // Used to make FormClosing thread safe

        private object _statusMessagesFormLock = new object();
        /// <summary>
        /// Exposes cached state to the TrayIconControl
        /// </summary>
        public CachedServiceState CachedStateFirstInstance { get; private set; }

        /// <summary>
        /// Construct an AppMain object
        /// </summary>
        public AppMain()
        {
            // A background thread, so waiting on the event never keeps the process alive after the
            // UI exits.
            Thread waitingThread = new Thread(new ParameterizedThreadStart(WaitForExit));
            waitingThread.IsBackground = true;
            waitingThread.Start(this);

            // A missing setting falls back to port 8990 and a poll period of 500 ms.
            int port = Convert.ToInt32(ConfigurationManager.AppSettings.Get("traycontrollerport") ?? "8990", CultureInfo.InvariantCulture);

            TimeSpan pollPeriod = TimeSpan.FromMilliseconds(Convert.ToInt32(ConfigurationManager.AppSettings.Get("pollinterval") ?? "500", CultureInfo.InvariantCulture));

            CachedStateFirstInstance = new CachedServiceState();

            System.Collections.Specialized.ListDictionary props = new System.Collections.Specialized.ListDictionary();

            TcpClientChannel channel = new TcpClientChannel(props, new BinaryClientFormatterSinkProvider());
            // Client channel only; this process calls the service and exposes no remoting
            // endpoint.
            ChannelServices.RegisterChannel(channel, false);

            // is there IPV4 support on this system?
            if (Socket.OSSupportsIPv4)
            {
                // Activator.GetObject only builds a proxy and does not connect, so the IPv6 branch
                // is reached only when IPv4 is unsupported.
                _service = (IRemotingService)Activator.GetObject(typeof(IRemotingService), string.Format(CultureInfo.InvariantCulture, "tcp://127.0.0.1:{0}/{1}", port, "FailoverService.rem"));
            }

            if (_service == null) // no connection made above
            {
                // is there IPV6 support on this system?
                if (Socket.OSSupportsIPv6)
                {
                    _service = (IRemotingService)Activator.GetObject(typeof(IRemotingService), string.Format(CultureInfo.InvariantCulture, "tcp://[::1]:{0}/{1}", port, "FailoverService.rem"));
                }
            }

            _trayIconControl = new TrayIconControl(this);

            _trayIconControl.UpdateSettings();
            _trayIconControl.StatusMessagesFormRequested += OnStatusMessagesFormRequested;

            // Observes only these two state types; other types are never pushed to the cache or
            // the handlers.
            _stateObserver = new StateObserver(_service, CachedStateFirstInstance, new Type[] { typeof(RecorderFailoverServiceState), typeof(StatusMessageState) });
            _stateObserver.Port = port;
            _stateObserver.PollPeriod = pollPeriod;
            _stateObserver.StateUpdated += OnStateUpdated;
            _stateObserver.StateInvalidated += OnStateInvalidated;
            _stateObserver.Start();
        }

        private static AppMain Start()
        {
            AppMain app = new AppMain();

            // Dispose is tied to application exit, so a quit signal or a normal exit both release
            // the tray icon and observer.
            Application.ApplicationExit += app.Application_ApplicationExit;

            return app;
        }

        /// <summary>
        /// Calls Application.Exit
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
        /// Dispose call on object
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>Releases the unmanaged resources used by an object and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">Whether to own releasing the resources</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removing the tray icon before exit keeps a stale icon from lingering in the
                // notification area.
                _trayIconControl.Dispose();
                _stateObserver.Dispose();
                // Taken under the lock so a form being opened or closed on another thread cannot
                // be missed.
                lock (_statusMessagesFormLock)
                {
                    if (_statusMessagesForm != null)
                        _statusMessagesForm.CloseForm();
                    _statusMessagesForm = null;
                }
            }
        }

        private void OnStateUpdated(object sender, StateUpdatedEventArgs e)
        {
            if (e.ObjectType == typeof(RecorderFailoverServiceState))
            {
                _trayIconControl.UpdateSettings();
            }

            // The field is volatile and may be nulled by FormClosing between this check and the
            // call.
            if (_statusMessagesForm != null)
            {
                _statusMessagesForm.UpdateState(e);
            }
        }

        private void OnStateInvalidated(object sender, StateInvalidatedEventArgs e)
        {
            _trayIconControl.UpdateSettings();
        }

        private void OnStatusMessagesFormRequested(object sender, EventArgs e)
        {
            lock (_statusMessagesFormLock)
            {
                if (_statusMessagesForm == null)
                {
                    // The 1 is the instance id passed back to GetCachedState, which ignores it.
                    _statusMessagesForm = new StatusMessagesForm(this, 1);
                    _statusMessagesForm.Icon = OemResources.Instance.FailoverServer.FailoverServerIcon;
                    _statusMessagesForm.Text = VideoOS.Recorder.Failover.Service.TrayController.Properties.Resources.StatusMessagesFormTitle;

                    _statusMessagesForm.Show();
                    _statusMessagesForm.BringToFront();
                }
                else
                {
                    // Restores a minimized existing window instead of creating a second one.
                    _statusMessagesForm.WindowState = FormWindowState.Normal;
                    _statusMessagesForm.Activate();
                }
            }
        }

        /// <summary>
        /// FormClosing thread safety
        /// </summary>
        public void FormClosing()
        {
            lock (_statusMessagesFormLock)
            {
                // Lets the next request create a new form after this one closes.
                _statusMessagesForm = null;
            }
        }

        /// <summary>
        /// Gets the cached service state for the status messages form.
        /// </summary>
        /// <param name="instance">the instance id of the tray controller</param>
        /// <returns>The cached service state.</returns>
        public CachedServiceState GetCachedState(int instance)
        {
            return CachedStateFirstInstance; // This app supports only one instance
        }
    }
}
