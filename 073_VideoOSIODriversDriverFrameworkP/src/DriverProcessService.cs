/*
 * Runs a service host with an idle shutdown. A timer checks every 10 seconds and closes the host
 * once the context has gone unused for more than 120 seconds. The constructor publishes the
 * context through a static on DriverProcessServiceImplementation, so it is in place before Start
 * opens the host. IsAlive reports whether the host is still open, which is the condition
 * DriverProcess loops on.
 */
using System;
using System.Globalization;
using System.ServiceModel;
using System.Threading;

namespace VideoOS.IO.Drivers.DriverFrameworkProcess
{
    public class DriverProcessService : IDriverProcessService, IDisposable
    {
        private readonly TimeSpan IdleTimeout = TimeSpan.FromSeconds(120);
        
        private Timer _lastUsedCheckTimer;

        private readonly IDriverContext _driverContext;
        private readonly IServiceHostProxy _serviceHostProxy;
        
        private bool _isDisposed;

        public DriverProcessService(IDriverContext driverContext, IServiceHostProxy serviceHostProxy)
        {
            if (driverContext == null)
                throw new ArgumentNullException("driverContext");

            _driverContext = driverContext;

            // The first check comes 10 seconds after construction. If LastUsed stays at time 0,
            // the check at 120s does not pass (the comparison is strict), so Stop is first called
            // at 130s.
            _lastUsedCheckTimer = new Timer(TimerCallback, null, TimeSpan.FromSeconds(10), TimeSpan.FromSeconds(10));

            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} ...", this.GetType().Name));

            DriverProcessServiceImplementation.DriverContext = _driverContext;

            _serviceHostProxy = serviceHostProxy;
        }

        private void TimerCallback(object state)
        {
            if (_driverContext.LastUsed + IdleTimeout < DateTime.UtcNow)
            {
                Stop();
            }
        }

        public void Start()
        {
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}.{1} called", this.GetType().Name, "Start"));

            _serviceHostProxy.Open();
        }

        public void Stop()
        {
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}.{1} called", this.GetType().Name, "Stop"));

            _serviceHostProxy.Close();
        }

        public bool IsAlive()
        {
            return _serviceHostProxy.State == CommunicationState.Opened;
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                if (disposing)
                {
                    // This closes the host before the timer is disposed. The proxy itself is not
                    // disposed here; its creator owns it.
                    this.Stop();

                    this._lastUsedCheckTimer.Dispose();
                }

                _isDisposed = true;
            }
        }
    }
}
