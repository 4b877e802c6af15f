// Stand-in for the management server's web-service clients of VideoOS.Server.Webservice.Shared (the assembly part 031
// builds; compile this file into 031's project): the managers the web parts use to reach the management server's
// server service (token validation, the port of its object-model service) and its web-viewer client service. They are
// plain WCF clients of those services on this machine; with no management server answering, a call ends in the
// communication error a caller of the real service gets.
using System;
using System.Globalization;
using System.ServiceModel;
using VideoOS.Management.Common;
using VideoOS.Server.Webservice.Shared.WebViewerClientService;

namespace VideoOS.Server.Webservice.Shared
{
    [ServiceContract(Namespace = "http://videoos.net/2/ServerService")]
    public interface IServerWebService
    {
        /// <summary>The user name of the login the token was issued for, and its password.</summary>
        [OperationContract]
        string ValidateToken(out string password, string token, string hostAddress);

        /// <summary>The port of the management server's object-model (command) service.</summary>
        [OperationContract]
        int GetVmoServerPort();
    }

    public class ServerWebServiceClient : ClientBase<IServerWebService>, IServerWebService
    {
        public ServerWebServiceClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        public string ValidateToken(out string password, string token, string hostAddress) => Channel.ValidateToken(out password, token, hostAddress);

        public int GetVmoServerPort() => Channel.GetVmoServerPort();
    }

    /// <summary>Reaches the server service at http://localhost:&lt;port&gt;/ManagementServer/ServerService.svc.</summary>
    public class ServerWebServiceManager : WebServiceManagerBase<ServerWebServiceClient, IServerWebService>
    {
        private readonly int _port;

        public ServerWebServiceManager(IWebServiceManagerExceptionHandler exceptionHandler, int port) : base(exceptionHandler)
        {
            _port = port;
        }

        protected override ServerWebServiceClient CreateClientObject() =>
            new ServerWebServiceClient(CreateDefaultBinding(), new EndpointAddress(string.Format(CultureInfo.InvariantCulture,
                "http://localhost:{0}/ManagementServer/ServerService.svc", _port)));
    }
}

namespace VideoOS.Server.Webservice.Shared.WebViewerClientService
{
    public class WebViewerClientServiceClient : ClientBase<IWebViewerClientService>, IWebViewerClientService
    {
        public WebViewerClientServiceClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        public string QuerySystemInfo() => Channel.QuerySystemInfo();

        public string QuerySiteInfo() => Channel.QuerySiteInfo();

        public string QueryViewGroupInfo() => Channel.QueryViewGroupInfo();

        public string QueryViewDataInfo(string viewGroupId) => Channel.QueryViewDataInfo(viewGroupId);

        public string UpdateViewDataInfo(string viewGroupId, string viewGroupDataXml) => Channel.UpdateViewDataInfo(viewGroupId, viewGroupDataXml);
    }

    /// <summary>Reaches the web-viewer client service at http://localhost:&lt;port&gt;/ManagementServer/WebViewerClientService.svc.</summary>
    public class WebViewerClientServiceManager : WebServiceManagerBase<WebViewerClientServiceClient, IWebViewerClientService>
    {
        private readonly int _port;

        public WebViewerClientServiceManager(IWebServiceManagerExceptionHandler exceptionHandler, int port) : base(exceptionHandler)
        {
            _port = port;
        }

        protected override WebViewerClientServiceClient CreateClientObject() =>
            new WebViewerClientServiceClient(CreateDefaultBinding(), new EndpointAddress(string.Format(CultureInfo.InvariantCulture,
                "http://localhost:{0}/ManagementServer/WebViewerClientService.svc", _port)));
    }
}
