// Stand-in for the management server's shared client library (VideoOS.Management.Common): the base of its WCF
// web-service managers. It creates the client (through the derived manager), calls it, and on a communication
// error asks the exception handler whether to try again with a fresh client. The binding is plain HTTP (the
// Kerberos/Windows transport of the real server isn't had here); a server's own answer (a fault) is not retried.
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace VideoOS.Management.Common
{
    public abstract class WebServiceManagerBase<TClient, TChannel> : IDisposable
        where TClient : ClientBase<TChannel>
        where TChannel : class
    {
        /// <summary>How many times a call is made at most.</summary>
        public const int MaxAttempts = 3;

        private readonly IWebServiceManagerExceptionHandler _exceptionHandler;
        private TClient _client;

        protected WebServiceManagerBase()
        {
        }

        protected WebServiceManagerBase(IWebServiceManagerExceptionHandler exceptionHandler)
        {
            _exceptionHandler = exceptionHandler;
        }

        /// <summary>The client, created on first use.</summary>
        public TClient Instance
        {
            get
            {
                EnsureConnection();
                return _client;
            }
        }

        protected abstract TClient CreateClientObject();

        protected static Binding CreateDefaultBinding()
        {
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue, MaxBufferPoolSize = int.MaxValue };
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            return binding;
        }

        /// <summary>Creates the client unless a usable one is there.</summary>
        public void EnsureConnection()
        {
            if (_client != null && (_client.State == CommunicationState.Faulted || _client.State == CommunicationState.Closed))
            {
                _client.Abort();
                _client = null;
            }
            if (_client == null)
            {
                _client = CreateClientObject();
            }
        }

        /// <summary>
        /// Calls the service. A communication error (not a fault) is retried, up to MaxAttempts calls, while the handler
        /// (the one given here, else the manager's) answers true; with no handler at all it is retried.
        /// </summary>
        public TResult CallWithRetry<TResult>(Func<TClient, TResult> call, Action exceptionTraceCall = null,
            Func<Exception, Action, bool> exceptionHandler = null)
        {
            for (int attempt = 1; ; attempt++)
            {
                EnsureConnection();
                try
                {
                    return call(_client);
                }
                catch (Exception ex) when (IsCommunicationError(ex))
                {
                    _client.Abort();
                    _client = null;
                    bool retry = exceptionHandler != null ? exceptionHandler(ex, exceptionTraceCall)
                        : _exceptionHandler?.HandleException(ex, exceptionTraceCall) ?? true;
                    if (!retry || attempt >= MaxAttempts)
                    {
                        throw;
                    }
                }
            }
        }

        public void CallWithRetry(Action<TClient> call, Action exceptionTraceCall = null, Func<Exception, Action, bool> exceptionHandler = null)
        {
            CallWithRetry(client => { call(client); return true; }, exceptionTraceCall, exceptionHandler);
        }

        private static bool IsCommunicationError(Exception ex) =>
            (ex is CommunicationException && !(ex is FaultException)) || ex is TimeoutException;

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && _client != null)
            {
                try
                {
                    if (_client.State == CommunicationState.Opened)
                    {
                        _client.Close();
                    }
                    else
                    {
                        _client.Abort();
                    }
                }
                catch (CommunicationException)
                {
                    _client.Abort();
                }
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
