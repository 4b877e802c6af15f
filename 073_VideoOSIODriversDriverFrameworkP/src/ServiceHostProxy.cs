/*
 * Wraps a WCF ServiceHost and exposes only its state, Open, Close and Dispose through
 * IServiceHostProxy. DriverProcessService therefore works against an interface rather than the
 * host type.
 */
using System;
using System.ServiceModel;

namespace VideoOS.IO.Drivers.DriverFrameworkProcess
{
    public sealed class ServiceHostProxy : IServiceHostProxy, IDisposable
    {
        private readonly ServiceHost _serviceHost;
        private readonly IDisposable _disposable;

        public CommunicationState State
        {
            get { return _serviceHost.State; }
        }

        public ServiceHostProxy(Type serviceType, params Uri[] baseAddresses)
        {
            _serviceHost = new ServiceHost(serviceType, baseAddresses);
            // This refers to the same object as _serviceHost, kept as IDisposable for Dispose to
            // call.
            _disposable = _serviceHost;
        }

        public void Open()
        {
            _serviceHost.Open();
        }
        
        public void Close()
        {
            _serviceHost.Close();
        }
        
        public void Dispose()
        {
            _disposable.Dispose();
        }
    }
}
