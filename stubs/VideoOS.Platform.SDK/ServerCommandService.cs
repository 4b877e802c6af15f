// Stands in for the management server's configuration web service (ServerCommandService.svc) and the WCF client
// proxy generated for it (VideoOS.Common.Proxy.Server.WCF), as part 051 calls them. No web service is contacted:
// the proxy keeps the credentials it is given, a login issues a token, and the global custom settings are kept as
// one XML file per setting id under CommonApplicationData/ManagementServerStandIn/CustomSettings, so that the
// programs of one machine (service, admin plug-in, tools) see the same management-server configuration.
// The client credentials are plain holders because Mono does not implement the WCF ones the code sets.
using System;
using System.IdentityModel.Selectors;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Security;
using VideoOS.Platform.SDK.Proxy.Server;

namespace VideoOS.Platform.Login
{
    public static class SpnFactory
    {
        /// <summary>The service principal name of the host serving the address.</summary>
        public static string GetSpn(Uri uri) => "HOST/" + uri.Host;
    }
}

namespace VideoOS.Common.Proxy.Server.WCF
{
    public class CustomSettingInternalData
    {
        public string CustomSettingDataXml { get; set; }
    }

    public class CustomSettingInternal
    {
        public Guid Id { get; set; }
        public CustomSettingInternalData CustomSettingData { get; set; }
    }

    public class ServerCommandServiceClient : CommunicationObject
    {
        public static string StorageFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ManagementServerStandIn", "CustomSettings");
        private string _token;

        public ServerCommandServiceClient(Binding binding, EndpointAddress remoteAddress)
        {
            Binding = binding ?? throw new ArgumentNullException(nameof(binding));
            Endpoint = remoteAddress ?? throw new ArgumentNullException(nameof(remoteAddress));
        }

        public Binding Binding { get; }
        public EndpointAddress Endpoint { get; }
        public Credentials ClientCredentials { get; } = new Credentials();

        public class Credentials
        {
            public ServiceCertificateCredential ServiceCertificate { get; } = new ServiceCertificateCredential();
            public UserNameCredential UserName { get; } = new UserNameCredential();
            public WindowsCredential Windows { get; } = new WindowsCredential();
        }
        public class ServiceCertificateCredential { public X509ServiceCertificateAuthentication SslCertificateAuthentication { get; set; } }
        public class UserNameCredential { public string UserName { get; set; } public string Password { get; set; } }
        public class WindowsCredential { public NetworkCredential ClientCredential { get; set; } }

        /// <summary>Logs in with the client's credentials and issues a token for the calls that follow.</summary>
        public LoginInfo Login(Guid instanceId, string currentToken)
        {
            if (State != CommunicationState.Opened) Open();
            _token = Guid.NewGuid().ToString("N");
            return new LoginInfo { Token = _token, RegistrationTime = DateTime.UtcNow, TimeToLive = new TimeDuration { MicroSeconds = 4L * 3600 * 1000000 } };
        }

        public bool IsOnline() => State == CommunicationState.Opened && _token != null;

        public CustomSettingInternal GetCustomSettingDataGlobal(string token, Guid customSettingId)
        {
            CheckToken(token);
            string file = Path.Combine(StorageFolder, customSettingId + ".xml");
            if (!File.Exists(file)) throw new FaultException("No custom setting " + customSettingId);
            return new CustomSettingInternal { Id = customSettingId, CustomSettingData = new CustomSettingInternalData { CustomSettingDataXml = File.ReadAllText(file) } };
        }

        public void SetCustomSettingDataGlobal(string token, Guid customSettingId, CustomSettingInternalData data, bool createIfNotExist)
        {
            CheckToken(token);
            string file = Path.Combine(StorageFolder, customSettingId + ".xml");
            if (!createIfNotExist && !File.Exists(file)) throw new FaultException("No custom setting " + customSettingId);
            Directory.CreateDirectory(StorageFolder);
            // Written beside the setting and moved over it, so a program reading the setting meanwhile neither makes the
            // write fail nor finds it truncated.
            string written = file + "." + Guid.NewGuid().ToString("N") + ".tmp";
            File.WriteAllText(written, data.CustomSettingDataXml);
            if (File.Exists(file)) File.Replace(written, file, null);
            else File.Move(written, file);
        }

        private void CheckToken(string token)
        {
            if (State != CommunicationState.Opened || token == null || token != _token) throw new FaultException("Not logged in");
        }

        protected override TimeSpan DefaultCloseTimeout => TimeSpan.FromSeconds(10);
        protected override TimeSpan DefaultOpenTimeout => TimeSpan.FromSeconds(10);
        protected override void OnAbort() { _token = null; }
        protected override void OnClose(TimeSpan timeout) { _token = null; }
        protected override void OnOpen(TimeSpan timeout) { }
        protected override IAsyncResult OnBeginClose(TimeSpan timeout, AsyncCallback callback, object state) => throw new NotSupportedException();
        protected override IAsyncResult OnBeginOpen(TimeSpan timeout, AsyncCallback callback, object state) => throw new NotSupportedException();
        protected override void OnEndClose(IAsyncResult result) { }
        protected override void OnEndOpen(IAsyncResult result) { }
    }
}
