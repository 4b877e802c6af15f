using System;
using System.ServiceProcess;

namespace VideoOS.Mobile.Helpers
{
    /// <summary>
    /// Wrapper for System ServiceController. 
    /// </summary>
    public class WindowsServiceControllerWrapper : IServiceController, IDisposable
    {
        /// <summary>
        /// Owned by this wrapper: Dispose disposes it, even when it came from the caller.
        /// </summary>
        private ServiceController _serviceController;
        /// <summary>
        /// Assign serviceController to current available instance, 
        /// note: A instance of WindowsServiceControllerWrapper will assume the ownership over the serviceController instance.
        /// </summary>
        public WindowsServiceControllerWrapper(ServiceController serviceController)
        {
            // Not checked for null; a null controller fails only on first use.
            _serviceController = serviceController;
        }
        /// <summary>
        /// Constructor assume ownership over the newly created serviceController
        /// </summary>
        /// <param name="serviceName">service name</param>
        public WindowsServiceControllerWrapper(string serviceName)
        {
            _serviceController = new ServiceController(serviceName);
        }

        /// <summary>
        /// Query current system status.
        /// </summary>
        public ServiceControllerStatus Status
        {
            get
            {
                // Status is cached by ServiceController and is updated only by Refresh, which this
                // wrapper does not call.
                return _serviceController.Status;
            }
        }

        /// <summary>
        /// Current system service name
        /// </summary>
        public string ServiceName
        {
            get => _serviceController.ServiceName;
            set => _serviceController.ServiceName = value;
        }

        /// <summary>
        /// Current system machine name
        /// </summary>
        public string MachineName
        {
            get => _serviceController.MachineName;
            set => _serviceController.MachineName = value;
        }

        /// <summary>
        /// Current system display name
        /// </summary>
        public string DisplayName
        {
            get => _serviceController.DisplayName;
            set => _serviceController.DisplayName = value;
        }

        /// <summary>
        /// Returns true if the service can be stopped
        /// </summary>
        public bool CanStop
        {
            get
            {
                return _serviceController.CanStop;
            }
        }

        /// <summary>
        /// Returns true if the service is notified when there are windows shutdown events
        /// </summary>
        public bool CanShutdown
        {
            get
            {
                return _serviceController.CanShutdown;
            }
        }

        /// <summary>
        /// Returns true if the service can be paused and continued.
        /// </summary>
        public bool CanPauseAndContinue
        {
            get
            {
                return _serviceController.CanPauseAndContinue;
            }
        }

        /// <summary>
        /// Service type.
        /// </summary>
        public ServiceType ServiceType
        {
            get
            {
                return _serviceController.ServiceType;
            }
        }

        /// <summary>
        /// Current start type state
        /// </summary>
        public ServiceStartMode StartType
        {
            get
            {
                return _serviceController.StartType;
            }
        }

        /// <summary>
        /// Close 
        /// </summary>
		public void Close()
        {
            _serviceController.Close();
        }

        /// <summary>
        /// Continue
        /// </summary>
		public void Continue()
        {
            _serviceController.Continue();
        }

        /// <summary>
        /// Dispose this wrapper.
        /// </summary>
		public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose current service controller.
        /// </summary>
		protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposes the controller even when it was passed in, so the caller must not use
                // it afterwards.
                _serviceController.Dispose();
            }
        }

        /// <summary>
        /// Pause current service.
        /// </summary>
		public void Pause()
        {
            _serviceController.Pause();
        }

        /// <summary>
        /// Start this service
        /// </summary>
		public void Start()
        {
            _serviceController.Start();
        }

        /// <summary>
        /// Start with arguments provided
        /// </summary>
        /// <param name="args">service start arguments</param>
		public void Start(string[] args)
        {
            _serviceController.Start(args);
        }

        /// <summary>
        /// Stop this service
        /// </summary>
        public void Stop()
        {
            _serviceController.Stop();
        }

        /// <summary>
        /// Just wait for stuff.
        /// </summary>
        /// <param name="desiredStatus">wait for macthing status</param>
        public void WaitForStatus(ServiceControllerStatus desiredStatus)
        {
            // Without a timeout this blocks until the status is reached, which may never happen.
            _serviceController.WaitForStatus(desiredStatus);
        }
        /// <summary>
        /// Wait for a specific status
        /// </summary>
        /// <param name="desiredStatus">moinitor desired sttus</param>
        /// <param name="timeout">moinitor timeout</param>
        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            _serviceController.WaitForStatus(desiredStatus, timeout);
        }
    }
}
