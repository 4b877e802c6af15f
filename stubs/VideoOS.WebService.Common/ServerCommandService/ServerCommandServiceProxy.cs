// Stand-in for the management server's server-command service client (VideoOS.WebService.Common.ServerCommandService):
// the login of a service account and the user behind a token (109). It is a plain SOAP client of the service at
// http(s)://<host>:<port>/ManagementServer/ServerCommandServiceOAuth.svc that sends the bearer token of the given token
// cache; no management server runs here, so a call ends in the communication error a caller of the real service gets.
using System;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using VideoOS.IdentityServer.Common.Handlers;

namespace VideoOS.WebService.Common.ServerCommandService
{
    /// <summary>A length of time as the service sends it.</summary>
    public class TimeDuration
    {
        public long MicroSeconds { get; set; }
    }

    /// <summary>A login: the service token, when it was registered (UTC) and how long it lives.</summary>
    public class LoginInfo
    {
        public string Token { get; set; }
        public DateTime RegistrationTime { get; set; }
        public TimeDuration TimeToLive { get; set; }
    }

    /// <summary>The user a token belongs to (field names as the service's message names them).</summary>
    public class UserInfo
    {
        public string name;
        public string sid;
    }

    [ServiceContract(Namespace = "http://videoos.net/2/XProtectCSServerCommand")]
    [XmlSerializerFormat]
    public partial interface IServerCommandService
    {
        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/Login")]
        LoginInfo Login(Guid instanceId, string currentToken);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/GetUserInfo")]
        UserInfo GetUserInfo(string token);
    }

    public partial interface IServerCommandServiceProxy : IDisposable
    {
        LoginInfo Login(Guid instanceId, string currentToken);

        UserInfo GetUserInfo(string token);

        void Abort();
    }

    public class ServerCommandServiceClient : ClientBase<IServerCommandService>
    {
        public ServerCommandServiceClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        public IServerCommandService Service => Channel;
    }

    public partial class ServerCommandServiceProxy : WebServiceManagerBase<ServerCommandServiceClient, IServerCommandService>, IServerCommandServiceProxy
    {
        private ServerCommandServiceProxy(string host, int port, bool secure, ITokenCache tokenCache, IWebServiceManagerExceptionHandler exceptionHandler)
            : base(new UriBuilder(secure ? Uri.UriSchemeHttps : Uri.UriSchemeHttp, host, port).Uri, "ManagementServer/ServerCommandServiceOAuth.svc", tokenCache, exceptionHandler)
        {
        }

        public static IServerCommandServiceProxy CreateNew(string host, int port, bool secure, ITokenCache tokenCache, IWebServiceManagerExceptionHandler exceptionHandler)
        {
            return new ServerCommandServiceProxy(host, port, secure, tokenCache, exceptionHandler);
        }

        public LoginInfo Login(Guid instanceId, string currentToken) =>
            CallWithRetry(client => BearerCall.Invoke(client.InnerChannel, TokenCache, () => client.Service.Login(instanceId, currentToken)));

        public UserInfo GetUserInfo(string token) =>
            CallWithRetry(client => BearerCall.Invoke(client.InnerChannel, TokenCache, () => client.Service.GetUserInfo(token)));

        public void Abort() => Client.Abort();

        protected override ServerCommandServiceClient CreateClientObject(Binding binding, EndpointAddress remoteAddress) =>
            new ServerCommandServiceClient(binding, remoteAddress);
    }

    /// <summary>Makes one call with the token cache's access token in the Authorization header.</summary>
    internal static class BearerCall
    {
        public static T Invoke<T>(IClientChannel channel, ITokenCache tokenCache, Func<T> call)
        {
            using (new OperationContextScope(channel))
            {
                if (tokenCache != null)
                {
                    var request = new HttpRequestMessageProperty();
                    request.Headers[HttpRequestHeader.Authorization] = "Bearer " + tokenCache.RefreshToken().GetAwaiter().GetResult().RawData;
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = request;
                }
                return call();
            }
        }
    }
}
