/*
 * Puts Windows service control behind an interface so registrar code can be handed a substitute.
 * The factory builds one System.ServiceProcess.ServiceController per service name and wraps it,
 * and the wrapper passes each call straight through. The caller owns the returned object;
 * disposing it disposes the wrapped controller.
 */
using System;
using System.ServiceProcess;

namespace VideoOS.Common.EnvironmentServices
{
    /// <summary>A Windows service as the registrars use it: its state, start and stop with a timeout.</summary>
    public interface IServiceController : IDisposable
    {
        string ServiceName { get; }
        ServiceControllerStatus Status { get; }
        void Refresh();
        void Start();
        void Stop();
        void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout);
    }

    public interface IServiceControllerFactory
    {
        IServiceController Create(string serviceName);
    }

    public class ServiceControllerFactory : IServiceControllerFactory
    {
        /// <summary>
        /// Each call creates a new controller, so two calls for the same name share no state.
        /// </summary>
        public IServiceController Create(string serviceName) => new ServiceControllerWrapper(new ServiceController(serviceName));

        private sealed class ServiceControllerWrapper : IServiceController
        {
            private readonly ServiceController _controller;
            public ServiceControllerWrapper(ServiceController controller) { _controller = controller; }

            public string ServiceName => _controller.ServiceName;
            /// <summary>
            /// ServiceController caches the status, so callers call Refresh first to see a change
            /// made since.
            /// </summary>
            public ServiceControllerStatus Status => _controller.Status;
            public void Refresh() => _controller.Refresh();
            public void Start() => _controller.Start();
            public void Stop() => _controller.Stop();
            public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout) => _controller.WaitForStatus(desiredStatus, timeout);
            public void Dispose() => _controller.Dispose();
        }
    }
}
