// Stand-in for the web-service client library of the servers (VideoOS.WebService.Common): the base of the managers
// that reach a server's OAuth-protected WCF service (base address + service path, bearer token from the token cache),
// and the hook that decides whether a failed call is tried again. The managers derived from it do their own calls.
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using VideoOS.IdentityServer.Common.Handlers;

namespace VideoOS.WebService.Common
{
    /// <summary>Decides whether a failed web-service call is tried again (true) or given up (false).</summary>
    public interface IWebServiceManagerExceptionHandler
    {
        bool HandleException(Exception ex);
    }

    public abstract class WebServiceManagerBase<TClient, TContract> : IDisposable
        where TClient : ClientBase<TContract>
        where TContract : class
    {
        private readonly IWebServiceManagerExceptionHandler _exceptionHandler;
        private TClient _client;

        protected WebServiceManagerBase(Uri baseAddress, string servicePath, ITokenCache tokenCache, IWebServiceManagerExceptionHandler exceptionHandler)
        {
            ServiceAddress = new Uri(baseAddress, servicePath);
            TokenCache = tokenCache;
            _exceptionHandler = exceptionHandler;
        }

        /// <summary>The address of the service: the base address with the service path.</summary>
        public Uri ServiceAddress { get; }

        /// <summary>Where the bearer tokens of the calls come from.</summary>
        public ITokenCache TokenCache { get; }

        /// <summary>The WCF client of the service, created on first use.</summary>
        public TClient Client => _client ?? (_client = CreateClientObject(CreateBinding(), new EndpointAddress(ServiceAddress)));

        protected abstract TClient CreateClientObject(Binding binding, EndpointAddress remoteAddress);

        protected virtual Binding CreateBinding()
        {
            var binding = new BasicHttpBinding(ServiceAddress.Scheme == Uri.UriSchemeHttps ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None)
            {
                MaxReceivedMessageSize = int.MaxValue
            };
            return binding;
        }

        /// <summary>Calls the client; a communication error is retried once when the handler answers true.</summary>
        public TResult CallWithRetry<TResult>(Func<TClient, TResult> call)
        {
            try
            {
                return call(Client);
            }
            catch (CommunicationException ex) when (!(ex is FaultException))
            {
                _client?.Abort();
                _client = null;
                if (_exceptionHandler == null || !_exceptionHandler.HandleException(ex))
                {
                    throw;
                }
                return call(Client);
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && _client != null)
            {
                _client.Abort();
                _client = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
