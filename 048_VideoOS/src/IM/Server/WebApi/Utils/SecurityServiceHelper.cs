/*
 * Builds a WCF client for the management server's security service and attaches a bearer token to
 * every request it sends. CreateClient chooses the binding security from the address scheme,
 * points the endpoint at SecurityServicePath under the server address, and adds a behavior that
 * registers itself as a message inspector. That inspector writes the Authorization header just
 * before each request goes out. SecurityServiceClient runs the synchronous operation of
 * ISecurityServiceChannel on a thread-pool task, which gives callers the task-returning
 * ISecurityService method.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace VideoOS.IM.Server.WebApi.Utils
{
    /// <summary>
    /// Client of the management server's security service (ISecurityService), calling it with the
    /// server's bearer token.
    /// </summary>
    public static class SecurityServiceHelper
    {
        /// <summary>
        /// This path is relative and is resolved against the server address with new Uri(base,
        /// relative). A base ending in /app resolves to /ManagementServer/SecurityService.svc,
        /// while a base ending in /app/ resolves to /app/ManagementServer/SecurityService.svc.
        /// </summary>
        public const string SecurityServicePath = "ManagementServer/SecurityService.svc";

        public static SecurityServiceClient CreateClient(Uri managementServerAddress, string accessToken)
        {
            // An https address gets Transport security. Any other scheme gets None.
            var binding = new BasicHttpBinding(managementServerAddress.Scheme == Uri.UriSchemeHttps ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None);
            var client = new SecurityServiceClient(binding, new EndpointAddress(new Uri(managementServerAddress, SecurityServicePath)));
            // The behavior takes effect when the client's channel is built. At that point
            // ApplyClientBehavior adds the inspector to the client runtime.
            client.Endpoint.EndpointBehaviors.Add(new BearerTokenBehavior(accessToken));
            return client;
        }

        /// <summary>
        /// One object serves as both the endpoint behavior and the inspector it registers. The
        /// token is fixed when the object is created.
        /// </summary>
        private sealed class BearerTokenBehavior : IEndpointBehavior, IClientMessageInspector
        {
            private readonly string _token;

            public BearerTokenBehavior(string token) { _token = token; }

            public object BeforeSendRequest(ref Message request, IClientChannel channel)
            {
                // An HTTP request property the message already carries is reused, so headers set
                // earlier are kept. Otherwise a new one is created and attached so the header has
                // somewhere to go.
                if (!request.Properties.TryGetValue(HttpRequestMessageProperty.Name, out var property))
                {
                    property = new HttpRequestMessageProperty();
                    request.Properties.Add(HttpRequestMessageProperty.Name, property);
                }
                ((HttpRequestMessageProperty)property).Headers["Authorization"] = "Bearer " + _token;
                // No correlation state is needed because AfterReceiveReply does nothing with the
                // reply.
                return null;
            }

            public void AfterReceiveReply(ref Message reply, object correlationState) { }
            /// <summary>
            /// This is the only hook that does anything. The binding, dispatch and validation
            /// members stay empty because the behavior acts only on the client side.
            /// </summary>
            public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) => clientRuntime.MessageInspectors.Add(this);
            public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }
            public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }
            public void Validate(ServiceEndpoint endpoint) { }
        }
    }

    /// <summary>
    /// The security service's operation in its synchronous form (the same message as <see cref="ISecurityService"/>'s):
    /// Mono's WCF client sends a task-returning operation but never completes its task.
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.videoos/SecurityService/2008/05/Vmo/01", ConfigurationName = "ISecurityService")]
    public interface ISecurityServiceChannel
    {
        /// <summary>
        /// The channel sends these strings as the SOAP action, so they must match the service's
        /// operation exactly.
        /// </summary>
        [OperationContract(Action = "http://schemas.videoos/SecurityService/2008/05/Vmo/01/ISecurityService/HasPermissionByActionList",
            ReplyAction = "http://schemas.videoos/SecurityService/2008/05/Vmo/01/ISecurityService/HasPermissionByActionListResponse")]
        bool[] HasPermissionByActionList(string namespaceId, string identity, string[] actionList, string objectId);
    }

    /// <summary>
    /// Communicates over the synchronous contract and presents the task-based ISecurityService to
    /// callers.
    /// </summary>
    public class SecurityServiceClient : ClientBase<ISecurityServiceChannel>, ISecurityService
    {
        public SecurityServiceClient(Binding binding, EndpointAddress address) : base(binding, address) { }

        /// <summary>
        /// Task.Run moves the blocking call onto a thread-pool thread. The call's result, or its
        /// exception such as a fault, becomes the task's outcome.
        /// </summary>
        public System.Threading.Tasks.Task<bool[]> HasPermissionByActionListAsync(string namespaceId, string identity, string[] actionList, string objectId)
            => System.Threading.Tasks.Task.Run(() => Channel.HasPermissionByActionList(namespaceId, identity, actionList, objectId));
    }
}
