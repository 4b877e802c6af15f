using System;
using System.Threading;

namespace VideoOS.Common.Integration.ServiceController
{
    /// <summary>
    /// Polls a service's remoting object every <see cref="PollPeriod"/> for the observed state
    /// types and keeps <see cref="CachedState"/> up to date. A changed state raises
    /// <see cref="StateUpdated"/>; losing the service (any remoting or socket failure) empties the
    /// cache once and raises <see cref="StateInvalidated"/>. Every poll raises <see cref="TimerTick"/> first.
    /// Events are raised on the synchronization context of the thread that called <see cref="Start"/>
    /// (a tray's UI thread, which may set its icon), in order; without one, on the polling thread.
    /// </summary>
    public class StateObserver : IDisposable
    {
        private readonly Type[] _observedTypes;
        private readonly object _pollLock = new object();
        private Timer _timer;
        private bool _invalid;
        private SynchronizationContext _context;

        public StateObserver(IRemotingService remotingService, CachedServiceState cachedState, Type[] observedTypes)
        {
            RemotingService = remotingService;
            CachedState = cachedState ?? throw new ArgumentNullException(nameof(cachedState));
            _observedTypes = observedTypes ?? throw new ArgumentNullException(nameof(observedTypes));
        }

        public IRemotingService RemotingService { get; }
        public CachedServiceState CachedState { get; }

        /// <summary>The service's remoting port (informational; the proxy already holds the address).</summary>
        public int Port { get; set; }
        public TimeSpan PollPeriod { get; set; } = TimeSpan.FromMilliseconds(500);

        public event EventHandler<StateUpdatedEventArgs> StateUpdated;
        public event EventHandler<StateInvalidatedEventArgs> StateInvalidated;
        public event EventHandler TimerTick;

        /// <summary>
        /// Polls every PollPeriod, the first time one period after the start (a period of zero
        /// polls once, at once): callers start observers before the tray icon they update exists.
        /// </summary>
        public void Start()
        {
            if (_timer != null)
                return;
            _context = SynchronizationContext.Current;
            long period = (long)PollPeriod.TotalMilliseconds;
            _timer = new Timer(_ => Poll(), null, Math.Max(period, 0), period > 0 ? period : Timeout.Infinite);
        }

        /// <summary>One poll of every observed type.</summary>
        public void Poll()
        {
            // A slow service must not make timer callbacks pile up on top of each other.
            if (!Monitor.TryEnter(_pollLock))
                return;
            try
            {
                Raise(TimerTick, EventArgs.Empty);
                foreach (Type type in _observedTypes)
                {
                    object state;
                    try
                    {
                        if (RemotingService == null)
                            throw new InvalidOperationException("No remoting service to poll.");
                        state = RemotingService.GetState(type.FullName);
                    }
                    catch (Exception ex)
                    {
                        Invalidate(ex);
                        return;
                    }

                    _invalid = false;
                    if (CachedState.Update(type, state))
                        Raise(StateUpdated, new StateUpdatedEventArgs(type, state));
                }
            }
            finally
            {
                Monitor.Exit(_pollLock);
            }
        }

        private void Invalidate(Exception reason)
        {
            CachedState.Invalidate();
            if (_invalid)
                return;
            _invalid = true;
            Raise(StateInvalidated, new StateInvalidatedEventArgs(reason));
        }

        private void Raise<TEventArgs>(EventHandler<TEventArgs> handler, TEventArgs e)
        {
            if (handler == null)
                return;
            SynchronizationContext context = _context;
            if (context == null)
                handler(this, e);
            else
                context.Post(_ => handler(this, e), null);
        }

        private void Raise(EventHandler handler, EventArgs e) => Raise<EventArgs>(handler == null ? null : new EventHandler<EventArgs>(handler), e);

        public void Dispose()
        {
            Timer timer = _timer;
            _timer = null;
            if (timer != null)
            {
                using (var done = new ManualResetEvent(false))
                {
                    timer.Dispose(done);
                    done.WaitOne(TimeSpan.FromSeconds(5));
                }
            }
        }
    }
}
