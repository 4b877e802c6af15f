// Stand-in for the management server's security service client (VideoOS.WebService.Common.SecurityService): whether a
// user (SID) may perform actions within a security namespace (109). A plain SOAP client of the service at
// http(s)://<host>:<port>/ManagementServer/SecurityServiceOAuth.svc with the bearer token of the given token cache; no
// management server runs here, so a call ends in the communication error a caller of the real service gets.
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using VideoOS.IdentityServer.Common.Handlers;
using VideoOS.WebService.Common.ServerCommandService;

namespace VideoOS.WebService.Common.SecurityService
{
    [ServiceContract(Namespace = "http://videoos.net/2/Security")]
    [XmlSerializerFormat]
    public interface ISecurityService
    {
        [OperationContract(Action = "http://videoos.net/2/Security/HasPermissionByActionList")]
        bool[] HasPermissionByActionList(string namespaceIdentifier, string sid, string[] securityActions, string securityObject);
    }

    public class SecurityServiceClient : ClientBase<ISecurityService>
    {
        public SecurityServiceClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        public ISecurityService Service => Channel;
    }

    public class SecurityProxy : WebServiceManagerBase<SecurityServiceClient, ISecurityService>
    {
        private SecurityProxy(string host, int port, bool secure, ITokenCache tokenCache, IWebServiceManagerExceptionHandler exceptionHandler)
            : base(new UriBuilder(secure ? Uri.UriSchemeHttps : Uri.UriSchemeHttp, host, port).Uri, "ManagementServer/SecurityServiceOAuth.svc", tokenCache, exceptionHandler)
        {
        }

        public static SecurityProxy CreateNew(string host, int port, bool secure, ITokenCache tokenCache, IWebServiceManagerExceptionHandler exceptionHandler)
        {
            return new SecurityProxy(host, port, secure, tokenCache, exceptionHandler);
        }

        /// <summary>One answer per asked action, in the same order.</summary>
        public bool[] HasPermissionByActionList(string namespaceIdentifier, string sid, string[] securityActions, string securityObject) =>
            CallWithRetry(client => BearerCall.Invoke(client.InnerChannel, TokenCache,
                () => client.Service.HasPermissionByActionList(namespaceIdentifier, sid, securityActions, securityObject)));

        protected override SecurityServiceClient CreateClientObject(Binding binding, EndpointAddress remoteAddress) =>
            new SecurityServiceClient(binding, remoteAddress);
    }
}
