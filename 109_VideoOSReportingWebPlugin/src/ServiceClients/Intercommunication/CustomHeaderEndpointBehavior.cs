/*
 * A WCF endpoint behavior that works on the client side only. It attaches a message inspector that
 * adds extra SOAP headers to each outgoing request, and it passes the header factories given to
 * its constructor on to that inspector.
 */
using System.Collections.Generic;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace VideoOS.Reporting.Web.Plugin.ServiceClients.Intercommunication
{
    public class CustomHeaderEndpointBehavior : IEndpointBehavior
    {
        private IEnumerable<MessageHeaderFactoryMethod> _factoryMethods;
        public CustomHeaderEndpointBehavior(params MessageHeaderFactoryMethod[] factoryMethods)
        {
            _factoryMethods = factoryMethods;
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        /// <summary>
        /// WCF runs this when it builds the client runtime, so the behavior must be on the endpoint
        /// before the channel opens. A null runtime raises ArgumentException rather than
        /// ArgumentNullException.
        /// </summary>
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            if (clientRuntime == null)
            {
                throw new System.ArgumentException("clientRuntime was null");
            }
            clientRuntime.MessageInspectors.Add(new CustomHeaderMessageInspector(_factoryMethods));
        }
    }
}
