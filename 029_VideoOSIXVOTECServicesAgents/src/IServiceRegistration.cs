/*
 * A WCF contract for registering a service instance with its URIs and endpoint definition,
 * removing it again by instance Guid, and listing every registered service as ServiceInfo records.
 * ConfigurationName lets an endpoint in the application config refer to this contract by that name
 * rather than by the .NET type name.
 */
using System;
using System.ServiceModel;

// This is a non API implementation of Service Registration Service
namespace VideoOS.IXVOTEC.Services.Agents
{
    [ServiceContract(
        Namespace = "http://schemas.videoos/ServiceRegistrationService/2008/06/Vmo/01",
        ConfigurationName = "IServiceRegistrationService"
    )]
    internal interface IServiceRegistration
    {
        /// <summary>
        /// The instance Guid given here is the key that UnregisterService later takes. The bool is
        /// whatever the server replies, passed back unchanged.
        /// </summary>
        [OperationContract(
            Action = "http://schemas.videoos/ServiceRegistrationService/2008/06/Vmo/01/IServiceRegistrationService/RegisterServiceWithEndpoints",
            ReplyAction = "http://schemas.videoos/ServiceRegistrationService/2008/06/Vmo/01/IServiceRegistrationService/RegisterServiceWithEndpointsResponse")]
        bool RegisterServiceWithEndpoints(Guid type, Guid instance, string[] uri, string name, string description, string customData, string endpointDefinition);

        [OperationContract(
            Action = "http://schemas.videoos/ServiceRegistrationService/2008/06/Vmo/01/IServiceRegistrationService/UnregisterService",
            ReplyAction = "http://schemas.videoos/ServiceRegistrationService/2008/06/Vmo/01/IServiceRegistrationService/UnregisterServiceResponse")]
        void UnregisterService(Guid instance);

        /// <summary>
        /// The returned records use a different data contract namespace from this service
        /// contract's namespace, so each namespace must stay as the server sends it.
        /// </summary>
        [OperationContract(
            Action = "http://schemas.videoos/ServiceRegistrationService/2008/06/Vmo/01/IServiceRegistrationService/GetServices",
            ReplyAction = "http://schemas.videoos/ServiceRegistrationService/2008/06/Vmo/01/IServiceRegistrationService/GetServicesResponse")]
        ServiceInfo[] GetServices();
    }
}
