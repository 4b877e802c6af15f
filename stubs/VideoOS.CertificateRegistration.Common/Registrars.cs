// Stand-in for the server configurator's registrar framework: the endpoint, client, management-server and
// HTTP.sys base classes. The host-side part only; each plug-in's override does the server-specific work.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using VideoOS.Common.EnvironmentServices;
using VideoOS.Common.EnvironmentServices.Web;
using VideoOS.IdentityServer.Common;
using VideoOS.ServerConfigurator.CertificateRegistration;
using VideoOS.Utilities.Cryptography;

namespace VideoOS.CertificateRegistration.Common
{
    /// <summary>Switches the server's own endpoint to (or from) encryption with a certificate.</summary>
    public abstract class ServerEndpointRegistrarBase : WindowsServiceConfiguratorBase, IServerEndpointRegistration, IServerEndpointCleanup
    {
        protected ServerEndpointRegistrarBase(string serviceName)
            : base(serviceName, TimeSpan.FromMinutes(3), new ServiceControllerFactory()) { }

        /// <summary>An endpoint with no Windows service of its own (an IIS application).</summary>
        protected ServerEndpointRegistrarBase() : this(null) { }

        public Status RegisterEndpoint(bool encryptionEnabled, string thumbprint)
        {
            try
            {
                return ModifyConfiguration(encryptionEnabled, thumbprint);
            }
            catch (ServiceConfigurationException ex)
            {
                return LoggedErrorStatus(ex, StatusCode.UnexpectedError, null, nameof(RegisterEndpoint));
            }
        }

        protected abstract Status ModifyConfiguration(bool encryptionEnabled, string thumbprint);

        public Status CleanUp() => ExcecuteCleanup();

        protected virtual Status ExcecuteCleanup() => Status.SuccessStatus();
    }

    /// <summary>An HTTP.sys (http.sys URL/SSL) binding of a service: the app id, the port and the certificate hash bound to it.</summary>
    public class HttpSysSettings
    {
        private readonly string _storePath;

        public HttpSysSettings(Guid appId, int port) : this(appId, port, 1) { }

        /// <param name="numberOfInstances">Instances use the ports port, port+1, ...</param>
        public HttpSysSettings(Guid appId, int port, int numberOfInstances)
        {
            AppId = appId;
            Port = port;
            NumberOfInstances = numberOfInstances;
            _storePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "VideoOS", "HttpSys",
                string.Format(CultureInfo.InvariantCulture, "{0:D}_{1}.xml", appId, port));
            if (File.Exists(_storePath))
            {
                var hash = XDocument.Load(_storePath).Root?.Attribute("certificateHash")?.Value;
                CertificateHash = string.IsNullOrEmpty(hash) ? null : HexToBytes(hash);
            }
        }

        public Guid AppId { get; }
        public int Port { get; }
        public int NumberOfInstances { get; }

        /// <summary>The bound certificate's hash, null when the port is not encrypted.</summary>
        public byte[] CertificateHash { get; set; }

        public void SaveSettings()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_storePath));
            new XDocument(new XElement("httpsys",
                new XAttribute("appId", AppId), new XAttribute("port", Port), new XAttribute("instances", NumberOfInstances),
                new XAttribute("certificateHash", CertificateHash == null ? string.Empty : BitConverter.ToString(CertificateHash).Replace("-", string.Empty))))
                .Save(_storePath);
        }

        public void DeleteSettings()
        {
            CertificateHash = null;
            if (File.Exists(_storePath))
                File.Delete(_storePath);
        }

        internal static byte[] HexToBytes(string hex)
        {
            var bytes = new byte[hex.Length / 2];
            for (var i = 0; i < bytes.Length; i++)
                bytes[i] = byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return bytes;
        }
    }

    public interface IHttpSysSettingsFactory
    {
        Guid AppId { get; }
        int Port { get; }
        int NumberOfInstances { get; }
        HttpSysSettings Create(Guid appId, int port);
    }

    public class HttpSysSettingsFactory : IHttpSysSettingsFactory
    {
        public HttpSysSettingsFactory(Guid appId, int port, int numberOfInstances, string serviceName)
        {
            AppId = appId;
            Port = port;
            NumberOfInstances = numberOfInstances;
            ServiceName = serviceName;
            RelativeUris = new List<string>();
        }

        public HttpSysSettingsFactory(Guid appId, int port, string serviceName) : this(appId, port, serviceName, null) { }

        public HttpSysSettingsFactory(Guid appId, int port, string serviceName, IEnumerable<string> relativeUris)
            : this(appId, port, 1, serviceName)
        {
            RelativeUris = new List<string>(relativeUris ?? new string[0]);
        }

        public Guid AppId { get; }
        public int Port { get; }
        public int NumberOfInstances { get; }
        public string ServiceName { get; }
        public IReadOnlyList<string> RelativeUris { get; }

        public HttpSysSettings Create(Guid appId, int port) => new HttpSysSettings(appId, port, NumberOfInstances);
    }

    /// <summary>An endpoint served through HTTP.sys: binds (or unbinds) the certificate on the service's port, then lets the plug-in update its configuration.</summary>
    public abstract class HttpSysServerEndpointRegistrationBase : ServerEndpointRegistrarBase
    {
        protected HttpSysServerEndpointRegistrationBase(IHttpSysSettingsFactory httpSysSettingsFactory, string serviceName) : base(serviceName)
        {
            HttpSysSettingsFactory = httpSysSettingsFactory;
        }

        protected IHttpSysSettingsFactory HttpSysSettingsFactory { get; }

        protected override Status ModifyConfiguration(bool encryptionEnabled, string thumbprint)
        {
            var settings = HttpSysSettingsFactory.Create(HttpSysSettingsFactory.AppId, HttpSysSettingsFactory.Port);
            if (encryptionEnabled)
            {
                settings.CertificateHash = HttpSysSettings.HexToBytes(thumbprint);
                settings.SaveSettings();
            }
            else
            {
                settings.DeleteSettings();
            }
            return Status.SuccessStatus();
        }
    }

    /// <summary>What a client registration with the identity provider needs.</summary>
    public class RegistrationParameters
    {
        public RegistrationParameters(Guid clientId, string serviceName, IEnumerable<string> scopes, Uri authorizationServerAddress)
        {
            ClientId = clientId;
            ClientName = serviceName;
            Scopes = new List<string>(scopes ?? new string[0]);
            AuthorizationServerAddress = authorizationServerAddress;
        }

        public Guid ClientId { get; }
        public string ClientName { get; }
        public IReadOnlyList<string> Scopes { get; }
        public Uri AuthorizationServerAddress { get; }
    }

    /// <summary>Reads and writes the client registration in the server's own configuration file.</summary>
    public interface IRegistrationParametersHandler
    {
        RegistrationParameters ReadRegistrationParameters(Uri authorizationServerAddress);
        bool WriteRegistrationParameters(RegistrationParameters parameters);
    }

    /// <summary>
    /// Registers the server as a client of the identity provider (through IdpRegistrationClient): the new client secret it
    /// gives is handed over through the secret provider's temporary secret, and the registration is written to the
    /// server's configuration.
    /// </summary>
    public abstract partial class ClientEndpointRegistrarBase : WindowsServiceConfiguratorBase, IClientRegistrationV2, IClientCleanup
    {
        private readonly IRegistrationParametersHandler _parametersHandler;
        private readonly ISecretProvider _secretProvider;

        protected ClientEndpointRegistrarBase(IRegistrationParametersHandler parametersHandler, ISecretProvider secretProvider, string serviceName, bool handleServiceStartStop = true)
            : base(handleServiceStartStop ? serviceName : null, TimeSpan.FromMinutes(3), new ServiceControllerFactory())
        {
            _parametersHandler = parametersHandler;
            _secretProvider = secretProvider;
        }

        protected IRegistrationParametersHandler ParametersHandler => _parametersHandler;

        public Status PreRegisterClient() => PreExecute();
        public Status PostRegisterClient() => PostExecute();

        public Status RegisterClient(Credential identityServerCredentials, Uri clientRegistrationService)
        {
            try
            {
                return LoggedIfSuccessOrWarning(Execute(identityServerCredentials?.ToNetworkCredential(), clientRegistrationService), nameof(RegisterClient));
            }
            catch (Exception ex)
            {
                return LoggedErrorStatus(ex, StatusCode.UnexpectedError, null, nameof(RegisterClient));
            }
        }

        protected virtual Status Execute(NetworkCredential identityServerCredentials, Uri authorizationService)
        {
            var parameters = _parametersHandler.ReadRegistrationParameters(authorizationService);
            RegisterClientResponse response;
            using (var client = new IdpRegistrationClient(authorizationService))
                response = RegisterClientWithRetry(() => client.RegisterClient(parameters.ClientId.ToString(), parameters.ClientName, parameters.Scopes.ToArray()), Logger);
            _secretProvider?.WriteTempSecret(Encoding.UTF8.GetBytes(response.Secret), null);
            if (!_parametersHandler.WriteRegistrationParameters(parameters))
                return Status.ErrorStatus(StatusCode.FilesAccessError, "The registration could not be written");
            Logger?.LogInfo($"Client {parameters.ClientId} ({GetAccountUser()}): registered at {authorizationService}, registration written to the configuration, new secret stored locally");
            return Status.SuccessStatus();
        }

        /// <summary>The account the service runs as.</summary>
        protected virtual string GetAccountUser() => Environment.UserName;

        public Status CleanUp()
        {
            _secretProvider?.DeleteTempSecret();
            _secretProvider?.DeletePermSecret();
            AdditionalCleanup();
            return Status.SuccessStatus();
        }

        protected virtual void AdditionalCleanup() { }
    }

    /// <summary>Points the server at a new management server address (the plug-in writes it to its configuration).</summary>
    public abstract class SetManagementServerRegistrarBase : WindowsServiceConfiguratorBase, ISetManagementServer
    {
        protected SetManagementServerRegistrarBase(string serviceName, TimeSpan timeout, IServiceControllerFactory serviceControllerFactory, IWebRequestFactory webRequestFactory)
            : base(serviceName, timeout, serviceControllerFactory)
        {
            WebRequestFactory = webRequestFactory;
        }

        protected IWebRequestFactory WebRequestFactory { get; }

        public Status SetManagementServer(Uri newManagementServerAddress)
        {
            if (newManagementServerAddress == null)
                throw new ArgumentNullException(nameof(newManagementServerAddress));
            try
            {
                return LoggedIfSuccessOrWarning(Execute(newManagementServerAddress), nameof(SetManagementServer));
            }
            catch (Exception ex)
            {
                return LoggedErrorStatus(ex, StatusCode.UnexpectedError, null, nameof(SetManagementServer));
            }
        }

        protected abstract Status Execute(Uri newManagementServerAddress);

        public Status CleanUp() => ExecuteCleanup();

        protected virtual Status ExecuteCleanup() => Status.SuccessStatus();
    }
}
