/*
 * A per-user tray process that watches one or more local recorder services over .NET Remoting.
 * Main uses a named, global manual-reset event both as the quit signal, which "-quit" sets, and,
 * together with a WMI check of process owners, to stop a second copy for the same user. The
 * constructor starts a background thread that waits on that event, reads the port and poll
 * interval from app settings, and for each instance i creates a remoting proxy on port + i and a
 * StateObserver paired with its own CachedServiceState. Observer events refresh the tray icon and
 * an optional status messages form, whose creation and clearing are guarded by a lock, and
 * everything is disposed when the application exits.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.Management;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using VideoOS.Common.Controls;
using VideoOS.Common.Integration;
using VideoOS.Common.Integration.ServiceController;
using VideoOS.Recorder.Service.TrayController.Resources;

namespace VideoOS.Recorder.Service.TrayController
{
    public class AppMain : IStatusMessagesFormManager
    {
        /// <summary>
        /// Base port; instance i is reached on _port + i, so with 8966 three instances use 8966,
        /// 8967 and 8968.
        /// </summary>
        private readonly int _port = 8966;
        /// <summary>
        /// Overridden in the constructor by the "pollinterval" setting, in milliseconds.
        /// </summary>
        private readonly TimeSpan _pollPeriod = TimeSpan.FromMilliseconds(500);
        private readonly TimeSpan _diagnosticPollPeriod = TimeSpan.FromMinutes(2);

        private TrayIconControl _trayIconControl;
        private IRemotingService[] _services;
        private StateObserver[] _stateObservers;
        private readonly object _statusMessagesFormLock = new object();
        /// <summary>
        /// Written under _statusMessagesFormLock but read without it in OnStateUpdated; volatile
        /// keeps those reads current.
        /// </summary>
        private volatile StatusMessagesForm _statusMessagesForm;
        /// <summary>
        /// One per recorder instance, indexed in parallel with _services and _stateObservers.
        /// </summary>
        private CachedServiceState[] _cachedStates;

        [STAThread]
        private static void Main(string[] args)
        {
            // Create or get handler (if already exists)
            GetOrCreateEventWaitHandler(_eventHandlerName, false);

            // "-quit" will quit the running app instance
            if (args.Length > 0)
            {
                // Case-insensitive match, and only the first argument is looked at.
                if (string.Compare(args[0], "-quit", true) == 0)
                {
                    try
                    {
                        // Wakes WaitForExit in every process waiting on the event; if no event
                        // existed, _waitHandle is null and nothing happens.
                        _waitHandle?.Set();
                    }
                    catch (Exception) { }

                    return;
                }
            }

            string processName = Assembly.GetExecutingAssembly().GetName().Name + ".exe";
            // The event is global, so its existence alone does not show the current user is
            // running a copy; the process owner check decides, and if it fails this process goes
            // on using the event it just opened.
            if (_waitHandle != null && 
                IsProcessRunningByCurrentUser(processName))
            {
                // message box will be closed by shutdown after some time
                MessageBox.Show(Text.MsgBoxOnlyOneInstanseAllowedPerUser,
                    Text.MsgBoxOnlyOneInstanceAllowedCaption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk,
                    MessageBoxDefaultButton.Button1,
                    0);
                return;
            }

            // Created only when none could be opened; the World rule lets processes of other users
            // open it with the same Modify and Synchronize rights that TryOpenExisting asks for.
            if (_waitHandle == null) GetOrCreateEventWaitHandler(_eventHandlerName, true);

            Start();

            Application.EnableVisualStyles();
            // Runs a message loop with no main form; it ends only through Application.Exit.
            Application.Run();
        }

        /// <summary>
        /// Runs on the background thread started by the constructor.
        /// </summary>
        private static void WaitForExit(object data)
        {
            AppMain tray = data as AppMain;
            // Blocks until the event is set; since it is manual-reset, it stays set and releases
            // all waiters.
            _waitHandle.WaitOne();
            tray.Exit();
        }

        private static void GetOrCreateEventWaitHandler(string eventHandlerName, bool create)
        {
            if (!create)
            {
                try
                {
                    // Returns false and leaves the handle null when no event exists; any exception
                    // is swallowed and also leaves it null.
                    EventWaitHandle.TryOpenExisting(eventHandlerName,
                            EventWaitHandleRights.Modify | EventWaitHandleRights.Synchronize,
                            out _waitHandle);
                }
                catch { }
            }
            else
            {
                bool createdAsNew = false;
                EventWaitHandleSecurity ews = new EventWaitHandleSecurity();
                EventWaitHandleAccessRule ar = new EventWaitHandleAccessRule(
                    new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                    EventWaitHandleRights.Modify | EventWaitHandleRights.Synchronize,
                    AccessControlType.Allow);
                ews.AddAccessRule(ar);
                // If the name already exists, the existing event is opened; createdAsNew is not
                // examined.
                _waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset, eventHandlerName, out createdAsNew, ews);
            }
        }

        private static EventWaitHandle _waitHandle = null;
        /// <summary>
        /// The "Global\" prefix puts the event in the namespace shared by all sessions.
        /// </summary>
        private static string _eventHandlerName = "Global\\VideoOS.Recorder.Service.TrayController";

        /// <summary>
        /// Checks whether another process with the given name is running under the current user's account.
        /// </summary>
        /// <param name="processName"></param>
        /// <returns></returns>
        public static bool IsProcessRunningByCurrentUser(string processName)
        {
            // Excludes this process by id, so only other copies with exactly this image name are
            // found.
            string wmiQueryProc = FormattableString.Invariant($"Select * from Win32_Process Where Name = \"{processName}\" AND ProcessId != \"{Process.GetCurrentProcess().Id}\"");

            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(wmiQueryProc))
            using (ManagementObjectCollection results = searcher.Get())
            {
                foreach (ManagementObject p in results)
                {
                    string[] s = new string[] { string.Empty };
                    // GetOwnerSid returns 0 on success and writes the owner SID string into s[0].
                    int ret = Convert.ToInt32(p.InvokeMethod("GetOwnerSid", s), CultureInfo.InvariantCulture);
                    // Each process whose owner can be read is compared until one belongs to this
                    // user.
                    if (ret == 0)
                    {
                        SecurityIdentifier sid = new SecurityIdentifier(s[0]);
                        WindowsIdentity wi = WindowsIdentity.GetCurrent();
                        if (wi.User == sid)
                            return true; // process found, same user as current user
                        else
                            continue; // process found, NOT same user as current user
                    }
                }
            }
            // Also reached when every match belongs to another user or has an owner that cannot be
            // read.
            return false; // process not found
        }

        /// <summary>
        /// Counts installed services whose display name starts with the OEM recorder service name,
        /// so "Name" and "Name 2" both count.
        /// </summary>
        private int CalcNumberOfRecorderInstances()
        {
            int numberOfInstances = 0;
            try
            {
                // An exception partway through keeps the count reached so far.
                System.ServiceProcess.ServiceController[] serviceControllers = System.ServiceProcess.ServiceController.GetServices();

                foreach (System.ServiceProcess.ServiceController sc in serviceControllers)
                {
                    if (sc.DisplayName.StartsWith(OemResources.Instance.Recorder.ServiceName))
                        ++numberOfInstances;
                }
            }
            catch { }
            if (numberOfInstances == 0) // this is used if services are not installed, ie for debugging the trayController
                int.TryParse(ConfigurationManager.AppSettings.Get("traycontrollerinstances"), out numberOfInstances);
            return numberOfInstances;
        }

        #region *** Ctor, Init
        public AppMain()
        {
            // Background thread, so it does not keep the process alive after the message loop
            // ends.
            Thread t = new Thread(WaitForExit);
            t.IsBackground = true;
            t.Start(this);

            try
            {
                // If either setting is missing or invalid, the field keeps its initializer; if the
                // port parse fails, the poll interval is not read at all.
                string portSetting = ConfigurationManager.AppSettings.Get("traycontrollerport");
                if (portSetting != null) _port = Convert.ToInt32(portSetting);
                string pollSetting = ConfigurationManager.AppSettings.Get("pollinterval");
                if (pollSetting != null) _pollPeriod = TimeSpan.FromMilliseconds(Convert.ToInt32(pollSetting));
            }
            catch (Exception) { }

            ListDictionary listDictionary = new ListDictionary();
            TcpClientChannel channel = new TcpClientChannel(listDictionary, new BinaryClientFormatterSinkProvider());
            ChannelServices.RegisterChannel(channel, false);

            int recorderInstances = CalcNumberOfRecorderInstances();
            // Still zero here means the setting was missing or unusable; it is read again with
            // int.Parse, which throws on an invalid value, otherwise one instance is assumed.
            if (recorderInstances == 0)
            {
                if (ConfigurationManager.AppSettings.Get("traycontrollerinstances") != null)
                    recorderInstances = int.Parse(ConfigurationManager.AppSettings.Get("traycontrollerinstances"));
                else
                    recorderInstances = 1;
            }

            _services = new IRemotingService[recorderInstances];
            _stateObservers = new StateObserver[recorderInstances];
            // The observers raise their events on the context of the thread that starts them; Windows
            // Forms installs this thread's only with its first control, the tray icon created below.
            if (SynchronizationContext.Current == null)
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            _cachedStates = new CachedServiceState[recorderInstances];

            for (int i = 0; i < recorderInstances; ++i)
            {
                _cachedStates[i] = new CachedServiceState();
                // Prefers the IPv4 loopback; the IPv6 loopback is tried only when no IPv4 proxy
                // was made.
                if (Socket.OSSupportsIPv4)
                {
                    _services[i] = (IRemotingService)System.Activator.GetObject(typeof(IRemotingService),
                        string.Format("tcp://127.0.0.1:{0}/{1}", _port + i, "RecorderService.rem"));
                }
                if (_services[i] == null)
                {
                    if (Socket.OSSupportsIPv6)
                    {
                        _services[i] = (IRemotingService)System.Activator.GetObject(typeof(IRemotingService),
                            string.Format("tcp://[::1]:{0}/{1}", _port + i, "RecorderService.rem"));
                    }
                }
                // Each observer watches two state types and is handed the cached state that
                // GetCachedState later returns for the same index.
                _stateObservers[i] = new StateObserver(_services[i], _cachedStates[i],
                    new [] { typeof(RecorderServiceState), typeof(StatusMessageState) });
                _stateObservers[i].Port = _port + i;
                _stateObservers[i].PollPeriod = _pollPeriod;
                _stateObservers[i].StateUpdated += OnStateUpdated;
                _stateObservers[i].StateInvalidated += OnStateInvalidated;
                _stateObservers[i].TimerTick += OnStateTimerTick;
                // Handlers are attached before Start, so events from the first poll reach them.
                _stateObservers[i].Start();
            }

            _trayIconControl = new TrayIconControl(this, _stateObservers.Length);
            _trayIconControl.UpdateSettings();
            _trayIconControl.StatusMessagesFormRequested += OnStatusMessagesFormRequested;
        }

        public int Port => _port;
        public TimeSpan DiagnosticPollPeriod => _diagnosticPollPeriod;
        /// <summary>
        /// Throws when there are no instances.
        /// </summary>
        public CachedServiceState CachedStateFirstInstance => _cachedStates[0];

        /// <summary>
        /// True only if every cached state reports Stopped, and also true for zero instances; any
        /// exception while reading, such as a missing state, yields false.
        /// </summary>
        public bool AllInstancesStopped()
        {
            try
            {
                for (int i = 0; i < _cachedStates.Length; ++i)
                {
                    if (_cachedStates[i].BasicRecorderServiceState.ServiceStatus != ServiceStatus.Stopped)
                    {
                        return false;
                    }
                }
                return true;
            }
            catch
            {
                // ignored
            }

            return false;
        }

        /// <summary>
        /// Callers pass a 1-based instance; both 0 and 1 map to index 0, and 3 maps to index 2.
        /// </summary>
        public bool TryGetSettingFromRecorderService(int instance, string name, out string value)
        {
            if (name == null) throw new ArgumentNullException(nameof(name));

            if (instance > 0) --instance;  // change to zero-based instance

            StateObserver observer = _stateObservers[instance];
            try
            {
                // Remoting timeouts, remoting errors and socket errors give false with a null
                // value; other exceptions propagate.
                value = observer.RemotingService.GetSetting(name);
            }
            catch (RemotingTimeoutException)
            {
                value = null;
                return false;
            }
            catch (RemotingException)
            {
                value = null;
                return false;
            }
            catch (SocketException)
            {
                value = null;
                return false;
            }
            
            return true;
        }
        #endregion *** Ctor, Init

        #region *** Init, Start, Exit
        /// <summary>
        /// Hooks ApplicationExit so Dispose runs once the message loop ends.
        /// </summary>
        private static AppMain Start()
        {
            AppMain tray = new AppMain();
            Application.ApplicationExit += tray.Application_ApplicationExit;
            return tray;
        }
        /// <summary>
        /// Called from the waiter thread when the quit event is set.
        /// </summary>
        public void Exit()
        {
            Application.Exit();
        }
        private void Application_ApplicationExit(object sender, EventArgs e)
        {
            Dispose();
        }
        public void Dispose()
        {
            Dispose(true);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Tears down the tray icon first, then the observers, then any open status form
                // under the lock.
                _trayIconControl.Dispose();

                foreach (StateObserver stateObserver in _stateObservers)
                {
                    stateObserver.Dispose();
                }

                lock (_statusMessagesFormLock)
                {
                    _statusMessagesForm?.CloseForm();
                    _statusMessagesForm = null;
                }
            }
        }
        #endregion *** Init, Start, Exit

        #region *** Event handlers
        private void OnStateUpdated(object sender, StateUpdatedEventArgs e)
        {
            // Any sender that is not a StateObserver throws.
            if (!(sender is StateObserver))
                throw new NullReferenceException();

            // Only service-state changes refresh the tray icon, but every update is passed on to
            // an open status form.
            if (e.ObjectType == typeof(RecorderServiceState))
            {
                _trayIconControl.UpdateSettings();
            }

            _statusMessagesForm?.UpdateState(e);
        }

        private void OnStateInvalidated(object sender, StateInvalidatedEventArgs e)
        {
            // Every invalidation refreshes the tray icon.
            _trayIconControl.UpdateSettings();
        }

        private void OnStateTimerTick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Creates and shows the form on the first request; later requests restore and activate the
        /// same instance.
        /// </summary>
        private void OnStatusMessagesFormRequested(object sender, EventArgs e)
        {
            lock (_statusMessagesFormLock)
            {
                if (_statusMessagesForm == null)
                {
                    _statusMessagesForm = new StatusMessagesForm(this, _stateObservers.Length);
                    _statusMessagesForm.Icon = OemResources.Instance.Recorder.RecorderIcon;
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
        #endregion *** Event handlers

        #region *** IStatusMessagesFormManager implementation
        /// <summary>
        /// Called by the form as it closes, so the next request builds a new form.
        /// </summary>
        public void FormClosing()
        {
            lock (_statusMessagesFormLock)
            {
                _statusMessagesForm = null;
            }
        }

        /// <summary>
        /// Zero-based index, unlike the 1-based instance in TryGetSettingFromRecorderService.
        /// </summary>
        public CachedServiceState GetCachedState(int instance)
        {
            return _cachedStates[instance];
        }
        #endregion *** IStatusMessagesFormManager implementation
    }
}
