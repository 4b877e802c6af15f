/*
 * Windows service wrapper that creates and starts a T control object when started, and stops it
 * when stopped or at shutdown; the Running and Starting flags record this lifecycle. StartService
 * and StopService let the same instance be driven interactively. Start calls OnStart directly.
 * Stop either asks the service control manager to stop the installed service named
 * MainServiceName, or calls OnStop directly when debugging.
 */
using System;
using System.Linq;
using System.ServiceProcess;
using VideoOS.Mobile.Portable;
using VideoOS.Mobile.Portable.Interfaces;
using VideoOS.Mobile.Portable.Log;

namespace VideoOS.Mobile.Server.Utilities
{
    public class MainService<T> : ServiceBase where T : class, IControl, new()
    {
        public static string MainServiceName { get; set; }

        private bool _running = false;
        public bool Running
        {
            get { return _running; }
            set { _running = value; }
        }
        private bool _starting = false;
        public bool Starting
        {
            get { return _starting; }
            set { _starting = value; }
        }

        /// <summary>
        /// Call when the service should run from an interactive debugging mode
        /// </summary>
        public void StartService()
        {
            try
            {
                OnStart(null);
            }
            catch (Exception ex)
            {
                Log.Error("MainService.StartService", ex.Message);
            }
        }

        /// <summary>
        /// Call when the service should stop from an interactive debugging mode
        /// </summary>
        public void StopService(bool debugging)
        {
            try
            {
                if (!debugging)
                {
                    // MainServiceName is static and shared by all instances, and it must name the
                    // installed service. Otherwise the controller call fails and the error is only
                    // logged. A successful stop request goes through the service control manager,
                    // which then invokes OnStop.
                    ServiceController _serviceController = new ServiceController(MainServiceName);
                    if (_serviceController.CanStop)
                        _serviceController.Stop();
                }
                else
                    OnStop();
            }
            catch (Exception ex)
            {
                Log.Error("MainService.StopService", ex.Message);
            }
        }

        protected override void OnStart(string[] args)
        {
            // A repeated start is ignored once the service is running. Otherwise a new T is
            // created on every start, replacing any previous one.
            if (_running)
                return;
            Log.Info("Server", "Service is starting");

            // Starting stays true if Start throws, because the flag is reset only after Start
            // returns. OnStart does not catch, so the exception reaches its caller.
            _starting = true;
            // Initialize
            _mainThread = new T();
            _mainThread.Start();
            _starting = false;
            Log.Info("Server", "Service is started");
            _running = true;
        }

        protected override void OnStop()
        {
            // Stopping when not running does nothing. If Stop throws, the error is logged and
            // Running stays true.
            if (!_running)
                return;
            try
            {
                if (_mainThread != null)
                    _mainThread.Stop();
                Log.Info("Server", "Service is stopping");
                _running = false;
            }
            catch (Exception ex)
            {
                Log.Error("ServiceStop", ex.Message);
            }
        }

        protected override void OnShutdown()
        {
            OnStop();
            base.OnShutdown();
        }

        private T _mainThread = null;
    }
}
