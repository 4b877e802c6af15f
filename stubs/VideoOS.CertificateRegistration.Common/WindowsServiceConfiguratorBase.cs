// Stand-in for the server configurator's registrar framework (base classes the registrar plug-ins derive from).
// It does the host-side part only: keeps the logger, stops the server's Windows service before a step and starts
// it again after (where the platform has no service control, e.g. Mono on Linux, it logs that and goes on),
// and turns exceptions into logged statuses. The plug-ins' own overrides do the work.
using System;
using System.ServiceProcess;
using VideoOS.Common.EnvironmentServices;
using VideoOS.ServerConfigurator.CertificateRegistration;

namespace VideoOS.CertificateRegistration.Common
{
    public class ServiceConfigurationException : Exception
    {
        public ServiceConfigurationException(string message) : base(message) { }
        public ServiceConfigurationException(string message, Exception innerException) : base(message, innerException) { }
    }

    public abstract class WindowsServiceConfiguratorBase
    {
        private readonly IServiceControllerFactory _serviceControllerFactory;
        private bool _wasRunning;

        /// <param name="serviceName">The service to stop and start around the step; null when there is none.</param>
        protected WindowsServiceConfiguratorBase(string serviceName, TimeSpan timeout, IServiceControllerFactory serviceControllerFactory)
        {
            ServiceName = serviceName;
            Timeout = timeout;
            _serviceControllerFactory = serviceControllerFactory ?? new ServiceControllerFactory();
        }

        protected string ServiceName { get; }
        protected TimeSpan Timeout { get; }
        protected ILogger Logger { get; private set; }

        public Status Initialize(ILogger logger)
        {
            Logger = logger;
            return ExecuteInitialize();
        }

        protected virtual Status ExecuteInitialize() => Status.SuccessStatus();

        /// <summary>Stops the service (remembering whether it ran).</summary>
        public virtual Status PreExecute()
        {
            try
            {
                return LoggedIfSuccessOrWarning(StopServiceAndWait(), nameof(PreExecute));
            }
            catch (ServiceConfigurationException ex)
            {
                return LoggedErrorStatus(ex, StatusCode.UnexpectedError, null, nameof(PreExecute));
            }
        }

        /// <summary>Starts the service again when it ran before <see cref="PreExecute"/>.</summary>
        public virtual Status PostExecute()
        {
            try
            {
                return LoggedIfSuccessOrWarning(_wasRunning ? StartServiceAndWait() : Status.SuccessStatus(), nameof(PostExecute));
            }
            catch (ServiceConfigurationException ex)
            {
                return LoggedErrorStatus(ex, StatusCode.UnexpectedError, null, nameof(PostExecute));
            }
        }

        protected Status StopServiceAndWait()
        {
            if (string.IsNullOrEmpty(ServiceName))
                return Status.SuccessStatus();
            try
            {
                using (var controller = _serviceControllerFactory.Create(ServiceName))
                {
                    _wasRunning = controller.Status != ServiceControllerStatus.Stopped;
                    if (controller.Status != ServiceControllerStatus.Stopped && controller.Status != ServiceControllerStatus.StopPending)
                        controller.Stop();
                    controller.WaitForStatus(ServiceControllerStatus.Stopped, Timeout);
                }
                Logger?.LogInfo($"Service '{ServiceName}' stopped");
                return Status.SuccessStatus();
            }
            catch (Exception ex) when (ex is NotImplementedException || ex is PlatformNotSupportedException)
            {
                // Service control is Windows' part; where the platform has none, the step goes on without it.
                Logger?.LogWarning($"Service '{ServiceName}' not stopped: no service control here ({ex.Message})");
                return Status.SuccessStatus();
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is System.ServiceProcess.TimeoutException)
            {
                throw new ServiceConfigurationException($"Could not stop service '{ServiceName}'", ex);
            }
        }

        protected Status StartServiceAndWait()
        {
            if (string.IsNullOrEmpty(ServiceName))
                return Status.SuccessStatus();
            try
            {
                using (var controller = _serviceControllerFactory.Create(ServiceName))
                {
                    if (controller.Status != ServiceControllerStatus.Running && controller.Status != ServiceControllerStatus.StartPending)
                        controller.Start();
                    controller.WaitForStatus(ServiceControllerStatus.Running, Timeout);
                }
                Logger?.LogInfo($"Service '{ServiceName}' started");
                return Status.SuccessStatus();
            }
            catch (Exception ex) when (ex is NotImplementedException || ex is PlatformNotSupportedException)
            {
                // Service control is Windows' part; where the platform has none, the step goes on without it.
                Logger?.LogWarning($"Service '{ServiceName}' not started: no service control here ({ex.Message})");
                return Status.SuccessStatus();
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is System.ServiceProcess.TimeoutException)
            {
                throw new ServiceConfigurationException($"Could not start service '{ServiceName}'", ex);
            }
        }

        protected Status LoggedIfSuccessOrWarning(Status status, string caller)
        {
            if (status.StatusCode == StatusCode.Success || status.StatusCode == StatusCode.Warning)
                Logger?.LogInfo($"{GetType().Name}.{caller}: {status}");
            else
                Logger?.LogError($"{GetType().Name}.{caller}: {status}");
            return status;
        }

        protected Status LoggedStatus(Status status, string message, [System.Runtime.CompilerServices.CallerMemberName] string caller = null)
        {
            var result = new Status(status.StatusCode, message);
            if (result.StatusCode.IsSuccess())
                Logger?.LogInfo($"{GetType().Name}.{caller}: {message}");
            else
                Logger?.LogError($"{GetType().Name}.{caller}: {message}");
            return result;
        }

        protected Status LoggedErrorStatus(Exception exception, StatusCode statusCode, string message, [System.Runtime.CompilerServices.CallerMemberName] string caller = null)
        {
            return LoggedStatus(Status.ErrorStatus(statusCode), (message == null ? string.Empty : message + ": ") + exception, caller);
        }
    }
}
