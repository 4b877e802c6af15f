/*
 * Declares a WCF contract with one operation that asynchronously fetches the registered services
 * as a ServiceInfo array; it extends IDisposable, so callers can dispose it after use.
 */
using System;
using System.Threading.Tasks;
using System.ServiceModel;

namespace VideoOS.GatewayService.WebSocketProxy;

[ServiceContract(Namespace = "http://schemas.videoos/ServiceRegistrationService/2008/06/Vmo/01", ConfigurationName = "IServiceRegistrationService")]
public interface IServiceRegistrationService : IDisposable
{
    /// <summary>
    /// Explicit Action and ReplyAction URIs name the SOAP messages, so GetServices rather than the
    /// method name is what goes on the wire.
    /// </summary>
    [OperationContract(Action = "http://schemas.videoos/ServiceRegistrationService/2008/06/Vmo/01/IServiceRegistrationService/GetServices", ReplyAction = "http://schemas.videoos/ServiceRegistrationService/2008/06/Vmo/01/IServiceRegistrationService/GetServicesResponse")]
    Task<ServiceInfo[]> GetServicesAsync();
}
