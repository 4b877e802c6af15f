/*
 * WCF client for the service registration SOAP service. The constructor picks a basic HTTP binding
 * from the URI scheme. It then adds an endpoint behavior whose message inspector puts an
 * Authorization: Bearer header with the given JWT on every outgoing request. GetServicesAsync
 * forwards to the channel.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Threading.Tasks;
using System.Xml;

namespace VideoOS.GatewayService.WebSocketProxy;

public class ServiceRegistrationProxy : ClientBase<IServiceRegistrationService>, IServiceRegistrationService
{
    /// <summary>
    /// Transport security is used only for https; any other scheme sends without security.
    /// </summary>
    public ServiceRegistrationProxy(Uri uri, JwtSecurityToken identityToken) : base(GetBinding(uri.Scheme == Uri.UriSchemeHttps), new EndpointAddress(uri))
    {
        // ApplyClientBehavior registers the inspector when the channel opens on the first call.
        // The token is fixed for this proxy's lifetime, so a new token needs a new proxy.
        Endpoint.EndpointBehaviors.Add(new AuthorizationHeaderBehavior(identityToken));
    }

    public Task<ServiceInfo[]> GetServicesAsync()
    {
        return Channel.GetServicesAsync();
    }

    private static Binding GetBinding(bool secure)
    {
        // Buffer, message size and reader quota limits are all raised to their maximums, so large
        // service lists aren't rejected for size.
        return new BasicHttpBinding
        {
            MaxBufferSize = int.MaxValue,
            MaxReceivedMessageSize = int.MaxValue,
            ReaderQuotas = XmlDictionaryReaderQuotas.Max,
            Security =
            {
                Mode = secure ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None
            }
        };
    }

    // WCF Client configuration for JWT bearer authentication
    // ref: https://docs.microsoft.com/en-us/dotnet/framework/wcf/extending/how-to-customize-soap-headers 
    private sealed class AuthorizationHeaderBehavior : IEndpointBehavior
    {
        private readonly AddAuthorizationHeaderInspector _addAuthorizationHeaderInspector;

        public AuthorizationHeaderBehavior(JwtSecurityToken identityToken)
        {
            _addAuthorizationHeaderInspector = new AddAuthorizationHeaderInspector(identityToken);
        }

        public void ApplyClientBehavior(System.ServiceModel.Description.ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            // Only the client side does work; the other IEndpointBehavior members are required by
            // the interface and are left empty.
            clientRuntime.ClientMessageInspectors.Add(_addAuthorizationHeaderInspector);
        }

        public void AddBindingParameters(System.ServiceModel.Description.ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
            // No implementation necessary
        }

        public void ApplyDispatchBehavior(System.ServiceModel.Description.ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            // No implementation necessary
        }

        public void Validate(System.ServiceModel.Description.ServiceEndpoint endpoint)
        {
            // No implementation necessary
        }

        private sealed class AddAuthorizationHeaderInspector : IClientMessageInspector
        {
            private readonly string _authorizationHeaderValue;

            public AddAuthorizationHeaderInspector(JwtSecurityToken identityToken)
            {
                // The header value is built once from the token's compact form; a token serialized
                // as aaa.bbb.ccc gives "Bearer aaa.bbb.ccc".
                _authorizationHeaderValue = $"Bearer {identityToken.RawData}";
            }

            public object BeforeSendRequest(ref Message request, IClientChannel channel)
            {
                // A new HTTP request property is attached to each message, so the header is sent
                // at the HTTP level rather than as a SOAP header.
                var httpRequestMessage = new HttpRequestMessageProperty();
                httpRequestMessage.Headers.Add(HttpRequestHeader.Authorization, _authorizationHeaderValue);
                request.Properties.Add(HttpRequestMessageProperty.Name, httpRequestMessage);
                // No correlation state is needed, because AfterReceiveReply does nothing with the
                // reply.
                return null;
            }

            public void AfterReceiveReply(ref Message reply, object correlationState)
            {
                // No implementation necessary
            }
        }
    }
}
