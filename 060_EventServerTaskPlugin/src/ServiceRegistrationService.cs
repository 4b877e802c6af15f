/*
 * Calls the management server's service-registration SOAP service through SoapHttpClientProtocol.
 * The only callable operation here is UnregisterService, which runs synchronously on the calling
 * thread. The completed-event argument classes below carry only the error, the cancel flag and the
 * user state of asynchronous calls.
 */
using System;
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using VideoOS.Web.Services;

namespace EventServerTaskPlugin
{
    /// <summary>
    /// Client of the management server's service-registration web service (ServiceRegistrationService.asmx),
    /// in the form wsdl.exe gives; the caller sets Url and Credentials.
    /// </summary>
    [WebServiceBinding(Name = "ServiceRegistrationServiceSoap", Namespace = Namespaces.ServiceRegistrationService)]
    public class ServiceRegistrationService : SoapHttpClientProtocol
    {
        /// <summary>
        /// The SOAPAction is the service namespace plus "/UnregisterService", and the literal
        /// wrapped style sends the Guid inside an UnregisterService element in that namespace; the
        /// server must expect exactly this action and this element.
        /// </summary>
        [SoapDocumentMethod(Namespaces.ServiceRegistrationService + "/UnregisterService", RequestNamespace = Namespaces.ServiceRegistrationService,
            ResponseNamespace = Namespaces.ServiceRegistrationService, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void UnregisterService(Guid instance)
        {
            // Invoke finds the method by the name "UnregisterService" and reads its attributes, so
            // the string must match the method name; a SOAP fault comes back as a SoapException.
            Invoke("UnregisterService", new object[] { instance });
        }
    }

    /// <summary>
    /// The constructors are internal, so only this assembly creates these arguments, and none of
    /// them exposes a Result.
    /// </summary>
    public class RegisterServiceCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal RegisterServiceCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class SetServiceDataCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal SetServiceDataCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetServiceDataCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal GetServiceDataCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetServicesCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal GetServicesCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetServicesIncludingDisabledCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal GetServicesIncludingDisabledCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }
}
