/*
 * Declares the SOAP contract for a registry of services. Callers register a service under a type
 * GUID and an instance GUID, with its URIs, name, description and custom data. From then on they
 * use the instance GUID alone to enable or disable it, remove it, or read and replace its custom
 * data. Every operation uses document/literal wrapped messages in one XML namespace, and each SOAP
 * action is that namespace followed by the method name.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using VideoOS.WebService.Common;
using ServiceRegistrationService = VideoOS.WebService.Common.ServiceRegistrationService;

namespace VideoOS.Common.CommandApi
{
    /// <summary>
    /// The binding name and namespace identify this contract in the generated service description.
    /// The same namespace string is repeated on all eight method attributes, so a change here has
    /// to be copied to each of them.
    /// </summary>
    [WebServiceBinding(Name = "ServiceRegistrationServiceSoap", Namespace = "http://videoos.net/2/XProtectCSServiceRegistration")]
    public interface IServiceRegistrationServiceSoap
    {

        /// <summary>
        /// With the wrapped literal style each parameter travels as a child element named after the
        /// parameter, so renaming a parameter changes the wire format. The instance GUID given here
        /// is the key that every later call on this service uses.
        /// </summary>
        [WebMethod, SoapDocumentMethod("http://videoos.net/2/XProtectCSServiceRegistration/RegisterService", RequestNamespace = "http://videoos.net/2/XProtectCSServiceRegistration", ResponseNamespace = "http://videoos.net/2/XProtectCSServiceRegistration", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        bool RegisterService(System.Guid type, System.Guid instance, string[] uri, string name, string description, string customData);

        /// <summary>
        /// Takes the same inputs as RegisterService plus one endpoint definition string.
        /// </summary>
        [WebMethod, SoapDocumentMethod("http://videoos.net/2/XProtectCSServiceRegistration/RegisterServiceWithEndpoints", RequestNamespace = "http://videoos.net/2/XProtectCSServiceRegistration", ResponseNamespace = "http://videoos.net/2/XProtectCSServiceRegistration", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        bool RegisterServiceWithEndpoints(System.Guid type, System.Guid instance, string[] uri, string name, string description, string customData, string endpointDefinition);

        /// <summary>
        /// Returns nothing, so a caller learns of a failure only through a SOAP fault.
        /// </summary>
        [WebMethod, SoapDocumentMethod("http://videoos.net/2/XProtectCSServiceRegistration/EnableService", RequestNamespace = "http://videoos.net/2/XProtectCSServiceRegistration", ResponseNamespace = "http://videoos.net/2/XProtectCSServiceRegistration", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        void EnableService(System.Guid instance, bool enabled);

        [WebMethod, SoapDocumentMethod("http://videoos.net/2/XProtectCSServiceRegistration/UnregisterService", RequestNamespace = "http://videoos.net/2/XProtectCSServiceRegistration", ResponseNamespace = "http://videoos.net/2/XProtectCSServiceRegistration", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        void UnregisterService(System.Guid instance);

        /// <summary>
        /// ServiceInfo is the type nested in the class that the ServiceRegistrationService alias
        /// above names.
        /// </summary>
        [WebMethod, SoapDocumentMethod("http://videoos.net/2/XProtectCSServiceRegistration/GetServices", RequestNamespace = "http://videoos.net/2/XProtectCSServiceRegistration", ResponseNamespace = "http://videoos.net/2/XProtectCSServiceRegistration", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        ServiceRegistrationService.ServiceInfo[] GetServices();

        [WebMethod, SoapDocumentMethod("http://videoos.net/2/XProtectCSServiceRegistration/GetServicesIncludingDisabled", RequestNamespace = "http://videoos.net/2/XProtectCSServiceRegistration", ResponseNamespace = "http://videoos.net/2/XProtectCSServiceRegistration", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        ServiceRegistrationService.ServiceInfo[] GetServicesIncludingDisabled();

        /// <summary>
        /// Replaces the custom data by instance GUID; registration can also set this same value.
        /// </summary>
        [WebMethod, SoapDocumentMethod("http://videoos.net/2/XProtectCSServiceRegistration/SetServiceData", RequestNamespace = "http://videoos.net/2/XProtectCSServiceRegistration", ResponseNamespace = "http://videoos.net/2/XProtectCSServiceRegistration", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        bool SetServiceData(System.Guid instance, string customData);

        [WebMethod, SoapDocumentMethod("http://videoos.net/2/XProtectCSServiceRegistration/GetServiceData", RequestNamespace = "http://videoos.net/2/XProtectCSServiceRegistration", ResponseNamespace = "http://videoos.net/2/XProtectCSServiceRegistration", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        string GetServiceData(System.Guid instance);
    }
}
