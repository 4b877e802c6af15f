/*
 * Exposes service registration operations as an ASMX SOAP web service by forwarding each call to a
 * service registration proxy on the local machine. Every public method passes a lambda to one of
 * two private helpers. Each helper first asks a server web service manager, on the port read from
 * the ServerPort app setting, for the VMO server port, then opens a proxy to localhost on that
 * port, sets default message headers and runs the lambda. A new manager and proxy are created and
 * disposed for every request, so calls share no state. Failures are logged and rethrown as SOAP
 * exceptions by the two handler classes.
 */
using System;
using System.Web.Services;
using System.Globalization;
using System.Configuration;

using VideoOS.Common.CommandApi;
using VideoOS.WebService.Common;
using VideoOS.WebService.Common.ServiceRegistrationService;
using VideoOS.Common.Integration;
using VideoOS.Server.Webservice.Shared;



namespace VideoOS.Server.CommandAPI.WebService
{
    /// <summary>
    /// The namespace forms the SOAP contract that clients see, so changing it changes the element
    /// names they must send.
    /// </summary>
    [WebService(Namespace = "http://videoos.net/2/XProtectCSServiceRegistration")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class ServiceRegistrationService : global::System.Web.Services.WebService, VideoOS.Common.CommandApi.IServiceRegistrationServiceSoap
    {
        #region Public methods
        /// <summary>
        /// Register a new service.
        /// </summary>
        public bool RegisterService(System.Guid type, System.Guid instance, string[] uri, string name, string description, string customData)
        {
            // The boolean comes straight from the proxy. Failures that reach the handlers become
            // SOAP faults, not a false result.
            return CallWithRetryExceptionHandling(
                client => client.RegisterService(type, instance, uri, name, description, customData)
                );
        }

        /// <summary>
        /// Forwards the same arguments as RegisterService, plus endpointDefinition, which is passed
        /// through unchanged.
        /// </summary>
        public bool RegisterServiceWithEndpoints(Guid type, Guid instance, string[] uri, string name, string description, string customData, string endpointDefinition)
        {
            return CallWithRetryExceptionHandling(
                client => client.RegisterServiceWithEndpoints(type, instance, uri, name, description, customData, endpointDefinition)
                );
        }

        /// <summary>
        /// Unregister an existing service.
        /// </summary>
        public void UnregisterService(System.Guid instance)
        {
            // The lambda returns nothing, so the Action overload of the helper is chosen.
            CallWithRetryExceptionHandling(
                client => client.UnregisterService(instance)
                );
        }
        /// <summary>
        /// Enable or disable a service instance.
        /// </summary>
        public void EnableService(System.Guid instance, bool enabled)
        {
            CallWithRetryExceptionHandling(
                client => client.EnableService(instance, enabled)
                );
        }
        /// <summary>
        /// Returns a list of all enabled services
        /// </summary>
        public ServiceInfo[] GetServices()
        {
            // Which services count as enabled is decided by the proxy, not here.
            return CallWithRetryExceptionHandling(
                client => client.GetServices()
                );
        }
        /// <summary>
        /// Returns a list of all services.
        /// NB! Consider using the method getServices to return only enabled services instead.
        /// </summary>
        public ServiceInfo[] GetServicesIncludingDisabled()
        {
            // Differs from GetServices only in which proxy method runs.
            return CallWithRetryExceptionHandling(
                client => client.GetServicesIncludingDisabled()
                );
        }
        /// <summary>
        /// Update the custom data associated with the service.
        /// </summary>
        public bool SetServiceData(Guid instance, string customData)
        {
            return CallWithRetryExceptionHandling(
                client => client.SetServiceData(instance, customData)
                );
        }

        /// <summary>
        /// Returns the custom data associated with the service.
        /// </summary>
        public string GetServiceData(Guid instance)
        {
            return CallWithRetryExceptionHandling(
                client => client.GetServiceData(instance)
                );
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Serves the value-returning public methods. It must be kept in step with the void
        /// overload below, which repeats the same steps.
        /// </summary>
        private static TResult CallWithRetryExceptionHandling<TResult>(Func<IServiceRegistrationServiceProxy, TResult> call)
        {
            // Only an initial value. CallWithRetry either overwrites it or the handler throws.
            var port = 80;
            // int.Parse with the invariant culture throws before any remote call if ServerPort is
            // missing or not a plain integer.
            using (var serverWebServiceManager = new ServerWebServiceManager(new SoapWebServiceManagerExceptionHandler(), int.Parse(ConfigurationManager.AppSettings.Get("ServerPort"), CultureInfo.InvariantCulture)))
            {
                // The manager is disposed before the proxy opens, so only the port number carries
                // over.
                port = serverWebServiceManager.CallWithRetry(client => client.GetVmoServerPort());
            }
            using (IServiceRegistrationServiceProxy proxy = ServiceRegistrationServiceProxy.CreateNew("localhost", port, new SoapWebServiceManagerExceptionHandler2()))
            {
                // Headers are set before the caller's lambda runs, so every forwarded request
                // carries them.
                CommunicationHelper.ConfigureDefaultMessageHeaders(proxy);
                // Returning inside the using block disposes the proxy only after the call has
                // completed.
                return call(proxy);
            }
        }

        /// <summary>
        /// Same sequence as the generic helper, for lambdas with no result.
        /// </summary>
        private static void CallWithRetryExceptionHandling(Action<IServiceRegistrationServiceProxy> call)
        {
            var port = 80;
            using (var serverWebServiceManager = new ServerWebServiceManager(new SoapWebServiceManagerExceptionHandler(), int.Parse(ConfigurationManager.AppSettings.Get("ServerPort"), CultureInfo.InvariantCulture)))
            {
                port = serverWebServiceManager.CallWithRetry(client => client.GetVmoServerPort());
            }
            using (IServiceRegistrationServiceProxy proxy = ServiceRegistrationServiceProxy.CreateNew("localhost", port, new SoapWebServiceManagerExceptionHandler2()))
            {
                CommunicationHelper.ConfigureDefaultMessageHeaders(proxy);
                call(proxy);
            }
        }
        #endregion
    }

    /// <summary>
    /// Serves the management-side manager interface. HandleException never returns normally, so its
    /// bool result is never produced.
    /// </summary>
    internal class SoapWebServiceManagerExceptionHandler : VideoOS.Management.Common.IWebServiceManagerExceptionHandler
    {
        public bool HandleException(Exception ex, Action exceptionTraceCall)
        {
            // The null-conditional call skips tracing when no callback is supplied.
            exceptionTraceCall?.Invoke();
            Global.Logger.LogError("Exception handled by SoapWebServiceManagerExceptionHandler: {0}", ex);
            throw VideoOS.Common.Integration.SoapExceptionUtility.CreateSoapException(ex);
        }
    }

    /// <summary>
    /// Serves the WebService.Common interface used by the proxy. It takes no trace callback but
    /// likewise logs and always throws.
    /// </summary>
    internal class SoapWebServiceManagerExceptionHandler2 : VideoOS.WebService.Common.IWebServiceManagerExceptionHandler
    {
        public bool HandleException(Exception ex)
        {
            Global.Logger.LogError("Exception handled by SoapWebServiceManagerExceptionHandler2: {0}", ex);
            throw VideoOS.Common.Integration.SoapExceptionUtility.CreateSoapException(ex);
        }
    }
}
