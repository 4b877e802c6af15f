/*
 * Switches the Management Server's web endpoints between encrypted and unencrypted operation and
 * makes the changes on the local machine. ModifyConfiguration stores the certificate thumbprint in
 * a field and runs DoWork. DoWork runs six steps in a fixed order: IIS SSL for the IDP
 * application, reading the IIS port, rewriting the IDP authority URL, toggling an endpoint in the
 * ManagementServer web.config, HTTP.sys SSL and URL reservation for the recorder communication
 * port, and a URL reservation for the server port. The first step that does not return NoError
 * ends the run, and earlier changes are left in place. Progress events from the SSL and IIS
 * helpers are logged only while DoWork runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Xml;

using Newtonsoft.Json;

using VideoOS.CertificateRegistration.Common;
using VideoOS.Common.EnvironmentServices;
using VideoOS.Common.Integration;

using global::Server.UACParts;

using VideoOS.ServerConfigurator.CertificateRegistration;

using VideoOS.Utilities;
using VideoOS.Utilities.Windows.Http;

namespace VideoOS.Server.CertificateRegistration
{
    /// <summary>
    /// Each step reports failure as a Status rather than an exception. Most failures are logged
    /// through the base class helpers with the step's method name.
    /// </summary>
    public class ManagementServerEndpointRegistrar : ManagementServerEndpointRegistrarBase
    {
        /// <summary>
        /// This is used both as the IIS application name passed to the SSL helpers and as the last
        /// path segment of the authority URL.
        /// </summary>
        const string IDPApplicationName = "IDP";
        const string ManagementServerApplicationName = "ManagementServer";
        private readonly IServerResources _oemResources;
        private readonly IRegistryService _registryService;
        /// <summary>
        /// Set by ModifyConfiguration before DoWork reads it. If DoWork is called directly, it uses
        /// whatever was stored last, which starts as null.
        /// </summary>
        string _thumbprint;

        /// <summary>
        /// Passes null for the HTTP.sys settings factory and wires in the default resource, file
        /// and registry services.
        /// </summary>
        public ManagementServerEndpointRegistrar() :
            this(null, OemResources.Instance.Server, new FileService(), new RegistryService())
        {
            // Empty body is on purpose!
        }

        public ManagementServerEndpointRegistrar(
            IHttpSysSettingsFactory httpSysSettingsFactory,
            IServerResources oemResources,
            IFileService fileService,
            IRegistryService registryService) :
            base(httpSysSettingsFactory, oemResources, fileService)
        {
            // These checks run after the base constructor has already received the same
            // oemResources argument.
            _oemResources = oemResources ?? throw new ArgumentNullException(nameof(oemResources));
            _registryService = registryService ?? throw new ArgumentNullException(nameof(registryService));
        }

        /// <summary>
        /// Returns a new success status instead of DoWork's own result. Only a failure status is
        /// passed through unchanged.
        /// </summary>
        protected override Status ModifyConfiguration(bool encryptionEnabled, string thumbprint)
        {
            _thumbprint = thumbprint;

            var status = DoWork(encryptionEnabled);
            if (status.StatusCode != StatusCode.NoError)
            {
                return status;
            }

            return Status.SuccessStatus();
        }

        /// <summary>
        /// Does the work.
        /// </summary>
        /// <param name="encryptionEnabled">if set to <c>true</c> [encryption enabled].</param>
        /// <returns></returns>
        public Status DoWork(bool encryptionEnabled)
        {
            try
            {
                // SslHelper.Status is a static event, so the handler is removed in the finally
                // block. Without this, handlers would pile up across runs and the static event
                // would keep this instance alive.
                Server.Admin.Utilities.SslHelper.Status += SslHelperStatus;
                IisProgress += ManagementServerEndpointRegistrarIisProgress;

                // Configure IIS/IDP/Web.config
                var status = ConfigureIis(encryptionEnabled, _thumbprint);
                if (status.StatusCode != StatusCode.NoError)
                {
                    return status;
                }

                // The port is chosen by whether a thumbprint is stored, not by encryptionEnabled.
                // A non-empty thumbprint reads the HTTPS binding port, otherwise the HTTP port.
                status = GetIisPort(!string.IsNullOrEmpty(_thumbprint), out int port);
                if (status.StatusCode != StatusCode.NoError)
                {
                    return status;
                }

                // Needs the port from the previous step. The authority URL combines this port with
                // the host name.
                status = ConfigureIDPAuthoritySetting(encryptionEnabled, port);
                if (status.StatusCode != StatusCode.NoError)
                {
                    return status;
                }

                status = ConfigureManagementServerWebConfig(encryptionEnabled);
                if (status.StatusCode != StatusCode.NoError)
                {
                    return status;
                }

                // Configure Recorder API service (Recorder communication service)
                status = ConfigureRecorderApiService(encryptionEnabled, _thumbprint, FileService);
                if (status.StatusCode != StatusCode.NoError)
                {
                    return status;
                }

                // Configure Server API service (Management Server port)
                status = ConfigurServerPort(FileService);
                if (status.StatusCode != StatusCode.NoError)
                {
                    return status;
                }
            }
            finally
            {
                Server.Admin.Utilities.SslHelper.Status -= SslHelperStatus;
                IisProgress -= ManagementServerEndpointRegistrarIisProgress;
            }

            return Status.SuccessStatus();
        }

        /// <summary>
        /// Turns each IIS progress step into a readable log line. An unknown step is logged with
        /// its value instead of throwing, but null event args do throw.
        /// </summary>
        internal void ManagementServerEndpointRegistrarIisProgress(object sender, IisProgressEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException(nameof(e));
            }

            switch (e.Step)
            {
                case IisProgressStep.CreateSelfSignedCertificate:
                    Log("Creating self-signed certificate...");
                    break;

                case IisProgressStep.CreateSslCertificateConfiguration:
                    Log("Configuring certificate in Internet Information Services...");
                    break;

                case IisProgressStep.DeleteSslCertificateConfiguration:
                    Log("Removing certificate in Internet Information Services...");
                    break;

                case IisProgressStep.CreateSslBinding:
                    Log("Configuring secure binding in Internet Information Services...");
                    break;

                case IisProgressStep.DeleteSslBinding:
                    Log("Removing secure binding in Internet Information Services...");
                    break;

                case IisProgressStep.DisableSsl:
                    Log("Disabling SSL in Internet Information Services...");
                    break;

                default:
                    Log($"Unexpected IISProgressStep : {e.Step}");
                    break;
            }
        }

        #region ConfigureIis

        /// <summary>
        /// The IIS website id is read through the registry service on every call. Any exception
        /// from the enable or disable helper becomes a ScriptFailed status with its own message.
        /// </summary>
        private Status ConfigureIis(bool encryptionEnabled, string thumbprint)
        {
            var websiteId = Server.Admin.Utilities.IisHelper.GetConfiguredWebsiteId(_registryService);

            if (encryptionEnabled)
            {
                try
                {
                    IisEnableSsl(websiteId, thumbprint, IDPApplicationName);
                }
                catch (Exception ex)
                {
                    const StatusCode statusCode = StatusCode.ScriptFailed;
                    return LoggedErrorStatus(ex, statusCode, "Enable IIS failed.", nameof(ConfigureIis));
                }
            }
            else
            {
                try
                {
                    IisDisableSsl(websiteId, IDPApplicationName);
                }
                catch (Exception ex)
                {
                    const StatusCode statusCode = StatusCode.ScriptFailed;
                    return LoggedErrorStatus(ex, statusCode, "Disable IIS failed.", nameof(ConfigureIis));
                }
            }

            return LoggedStatus(Status.SuccessStatus(), null, nameof(ConfigureIis));
        }

        /// <summary>
        /// On failure the out value is -1, but DoWork returns before using it. The website id is
        /// looked up again here instead of being reused from ConfigureIis.
        /// </summary>
        private Status GetIisPort(bool encryptionEnabled, out int port)
        {
            try
            {
                var websiteId = Server.Admin.Utilities.IisHelper.GetConfiguredWebsiteId(_registryService);
                if (encryptionEnabled)
                {
                    port = IisHelper.GetHttpsPort(websiteId);
                }
                else
                {
                    port = IisHelper.GetHttpPort(websiteId);
                }
            }
            catch (Exception ex)
            {
                port = -1;
                return LoggedErrorStatus(ex, StatusCode.ScriptFailed, null, nameof(GetIisPort));
            }

            return LoggedStatus(Status.SuccessStatus(), null, nameof(GetIisPort));
        }

        /// <summary>
        /// Writes the authority URL of the IDP application to its appsettings.json file,
        /// using https:// when encryption is enabled and http:// otherwise, together with
        /// the local host name and the IIS port.
        /// 
        /// The URL is replaced "globally" by setting the `authority` setting value.
        /// </summary>
        /// <returns></returns>
        private Status ConfigureIDPAuthoritySetting(bool encryptionEnabled, int port)
        {
            try
            {
                var hostName = LocalMachineGetHostName();
                var ub = new UriBuilder(encryptionEnabled ? Uri.UriSchemeHttps : Uri.UriSchemeHttp, hostName, port, IDPApplicationName);

                // The file path comes from the IIS physical path of the "/IDP" application, so it
                // follows wherever IIS has that application installed.
                var appSettingsPath = Path.Combine(IisGetApplicationPhysicalPath("/IDP"), "appsettings.json");
                // A missing file is reported as ScriptFailed without an exception, and nothing is
                // written.
                if (!FileService.Exists(appSettingsPath))
                {
                    return LoggedStatus(Status.ErrorStatus(StatusCode.ScriptFailed), "Writing authorization server configuration failed", nameof(ConfigureIDPAuthoritySetting));
                }

                // The JSON is parsed into a dynamic object. If the IdentityProviderSettings
                // section is missing, the nested index fails at runtime and the catch below
                // reports it.
                dynamic o = JsonConvert.DeserializeObject(FileService.ReadAllText(appSettingsPath));

                var value = o["IdentityProviderSettings"]["Authority"] as dynamic;
                // If an Authority value already exists, it is handed to FormatAuthority together
                // with the new URI. Otherwise only the new URI is formatted.
                if (value == null)
                {
                    o["IdentityProviderSettings"]["Authority"] = IdpUriParser.FormatAuthority(ub.Uri);
                }
                else
                {
                    o["IdentityProviderSettings"]["Authority"] = IdpUriParser.FormatAuthority(ub.Uri, value.ToString());
                }

                // The whole file is written back with indented formatting, so its original layout
                // is not kept.
                string outputData = JsonConvert.SerializeObject(o, Newtonsoft.Json.Formatting.Indented);

                FileService.WriteAllText(appSettingsPath, outputData);
            }
            catch (Exception ex)
            {
                return LoggedErrorStatus(ex, StatusCode.ScriptFailed, "Writing authorization server configuration failed", nameof(ConfigureIDPAuthoritySetting));
            }

            return LoggedStatus(Status.SuccessStatus(), null, nameof(ConfigureIDPAuthoritySetting));
        }

        public static string LocalMachineGetHostName()
        {
            // Resolving an empty host name returns the local machine's entry, and its HostName is
            // the name used in the authority URL.
            return System.Net.Dns.GetHostEntry(string.Empty).HostName;
        }

        public string IisGetApplicationPhysicalPath(string applicationPath)
        {
            // A new helper is created on each call, and the website id is read again from the
            // registry.
            var iisHelper = new Server.Admin.Utilities.IisHelper(null);
            return iisHelper.GetPhysicalPath(Server.Admin.Utilities.IisHelper.GetConfiguredWebsiteId(_registryService), applicationPath);
        }

        /// <summary>
        /// Called to commit changes to the web.config file of the Management Server application.
        ///
        /// When encryption is enabled, the endpoint using the "OAuthAuthentication" binding
        /// configuration is replaced with a comment, leaving the "OAuthAuthenticationTransport"
        /// endpoint. When encryption is disabled, the commented endpoint is restored.
        /// </summary>
        /// <param name="encryptionEnabled">True when encryption is enabled.</param>
        /// <returns></returns>
        internal Status ConfigureManagementServerWebConfig(bool encryptionEnabled, string webConfigFileName = "Web.config")
        {
            try
            {
                // The file name parameter defaults to "Web.config". It is joined to the physical
                // path of the "/ManagementServer" IIS application.
                var webConfigFile = Path.Combine(IisGetApplicationPhysicalPath("/ManagementServer"), webConfigFileName);
                if (!FileService.Exists(webConfigFile))
                {
                    return LoggedStatus(Status.ErrorStatus(StatusCode.ScriptFailed), $"Updating Management server Web config failed - Could not find {webConfigFile}", nameof(ConfigureManagementServerWebConfig));
                }

                var doc = new XmlDocument();
                doc.Load(webConfigFile);
                // If either section is missing, the indexer returns null and the next access
                // throws. The catch below turns that into a ScriptFailed status.
                var services = doc.DocumentElement["system.serviceModel"]["services"];

                // Each child of services is treated as a service element. Endpoints are matched by
                // their bindingConfiguration attribute, ignoring case.
                foreach (XmlElement service in services.ChildNodes)
                {
                    var endpoints = service.GetElementsByTagName("endpoint");
                    XmlElement sslOnlyEndpoint = null;
                    XmlElement bidirectionalEndpoint = null;

                    // GetElementsByTagName searches all descendants. If several endpoints share a
                    // binding configuration, the last one found is kept.
                    foreach (XmlElement endpoint in endpoints)
                    {
                        var attr = endpoint.GetAttribute("bindingConfiguration");
                        if ("OAuthAuthentication".Equals(attr, StringComparison.OrdinalIgnoreCase))
                        {
                            sslOnlyEndpoint = endpoint;
                        }
                        else if ("OAuthAuthenticationTransport".Equals(attr, StringComparison.OrdinalIgnoreCase))
                        {
                            bidirectionalEndpoint = endpoint;
                        }
                    }

                    // The endpoint is commented out only when both endpoints are present. This
                    // makes a repeated enable run a no-op, because the second time the
                    // OAuthAuthentication endpoint is gone.
                    if (encryptionEnabled && sslOnlyEndpoint != null && bidirectionalEndpoint != null)
                    {
                        // Encryption is enabled so disable non-ssl network binding
                        var comment = doc.CreateComment(sslOnlyEndpoint.OuterXml);
                        sslOnlyEndpoint.ParentNode.ReplaceChild(comment, sslOnlyEndpoint);
                    }
                    else if (!encryptionEnabled && bidirectionalEndpoint != null && sslOnlyEndpoint == null)
                    {
                        // Not encrypted, so re-create the original endpoint element
                        var sslOnlyCommentedEndpoint = FindCommentedEndpoint(service);
                        if (sslOnlyCommentedEndpoint == null)
                        {
                            // Returning here skips Save, so changes already made in memory to
                            // earlier services are discarded as well.
                            return LoggedStatus(Status.ErrorStatus(StatusCode.ScriptFailed), "Expected to find a commented endpoint element in web.config, but it was not there", nameof(ConfigureManagementServerWebConfig));
                        }

                        using (var stringReader = new StringReader(sslOnlyCommentedEndpoint.Value.Trim()))
                        using (var reader = XmlReader.Create(stringReader))
                        {
                            // Read moves the reader onto the first node of the comment text.
                            // ReadNode then builds that element as a node owned by doc, so it can
                            // replace the comment.
                            if (!reader.Read())
                            {
                                return LoggedStatus(Status.ErrorStatus(StatusCode.ScriptFailed), "Unable to read the commented endpoint element in web.config", nameof(ConfigureManagementServerWebConfig));
                            }

                            var nonSecureEndpointElement = doc.ReadNode(reader);
                            sslOnlyCommentedEndpoint.ParentNode.ReplaceChild(nonSecureEndpointElement, sslOnlyCommentedEndpoint);
                        }
                    }
                }

                // The file is saved once, after every service has been processed.
                doc.Save(webConfigFile);
            }
            catch (Exception ex)
            {
                return LoggedErrorStatus(ex, StatusCode.ScriptFailed, "Updating Management server Web config failed", nameof(ConfigureManagementServerWebConfig));
            }

            return LoggedStatus(Status.SuccessStatus(), null, nameof(ConfigureManagementServerWebConfig));
        }

        /// <summary>
        /// Only direct children of the service element are checked. Comments whose text does not
        /// parse as XML are skipped through the swallowed XmlException.
        /// </summary>
        private static XmlComment FindCommentedEndpoint(XmlElement service)
        {
            foreach (XmlNode child in service.ChildNodes)
            {
                // Look for comments containing an endpoint element
                if (child is XmlComment comment)
                {
                    var commentContents = comment.InnerText.Trim();
                    try
                    {
                        var doc = new XmlDocument();
                        doc.LoadXml(commentContents);
                        if (doc.FirstChild is XmlElement fragment)
                        {
                            var tryFindBidirectionalBindingConfiguration = fragment.GetAttribute("bindingConfiguration");

                            // Check if this is the commented-out endpoint element
                            if ("OAuthAuthentication".Equals(tryFindBidirectionalBindingConfiguration, StringComparison.OrdinalIgnoreCase))
                            {
                                return comment;
                            }
                        }
                    }
                    catch (XmlException) { }
                }
            }

            return null;
        }

        #endregion

        #region ConfigureRecorderApiService

        /// <summary>
        /// Rebuilds the HTTP.sys setup for the recorder communication port. Matching SSL bindings
        /// are deleted, a new one is added when encryption is on, and the URL reservation is
        /// granted to the service account.
        /// </summary>
        private Status ConfigureRecorderApiService(bool encryptionEnabled, string thumbprint, IFileService fileService)
        {
            if (encryptionEnabled)
            {
                Log("Configuring encryption for recording server communication....");
            }
            else
            {
                Log("Disabling encryption for recording server communication...");
            }

            // The recorder communication port and the server port both come from this config
            // object.
            var serverConfig = new ServerConfig(fileService);

            IEnumerable<ISslConfiguration> existingConfigurations;
            using (var config = CreateHttpSysConfigReader())
            {
                try
                {
                    // Bindings are matched on the recorder port or on the Server API application
                    // id, so a binding left on another port under that id is removed too. ToList
                    // reads them before the reader is disposed.
                    existingConfigurations = config.ReadSslConfigurations()
                                                   .Where(c => c.Port == serverConfig.RecorderCommunicationApiPort ||
                                                               c.ApplicationId == WellKnownAppIds.ServerApiService)
                                                   .ToList();
                }
                catch (Exception ex)
                {
                    const StatusCode statusCode = StatusCode.ScriptFailed;
                    return LoggedErrorStatus(ex, statusCode, "Reading the current encryption configuration failed.", nameof(ConfigureRecorderApiService));
                }
            }

            using (var config = CreateHttpSysConfig())
            {
                // Since we need to re-configure the endpoint we start by removing the existing configurations
                foreach (var existingConfiguration in existingConfigurations)
                {
                    try
                    {
                        // Only Win32Exception is caught here. If one deletion fails, the bindings
                        // deleted before it stay deleted and the rest stay in place.
                        config.DeleteSslConfiguration(existingConfiguration);
                    }
                    catch (System.ComponentModel.Win32Exception ex)
                    {
                        const StatusCode statusCode = StatusCode.ScriptFailed;

                        return LoggedErrorStatus(ex, statusCode, "Applying encryption settings failed", nameof(ConfigureRecorderApiService));
                    }
                }

                if (encryptionEnabled)
                {
                    // Binds the certificate from the local machine's Personal (My) store to every
                    // address on the recorder port, using the thumbprint given to
                    // ModifyConfiguration.
                    var cfg = CreateDefaultConfigFromCertificate(
                        IPAddress.Any,
                        serverConfig.RecorderCommunicationApiPort,
                        WellKnownAppIds.ServerApiService,
                        StoreName.My,
                        thumbprint);
                    try
                    {
                        config.EnforceSslConfiguration(cfg);
                    }
                    catch (System.ComponentModel.Win32Exception ex)
                    {
                        const StatusCode statusCode = StatusCode.ScriptFailed;

                        return LoggedErrorStatus(ex, statusCode, "Applying encryption settings failed", nameof(ConfigureRecorderApiService));
                    }
                }

                SecurityIdentifier serverServiceSecurityIdentifier = null;
                try
                {
                    // Exceptions are caught here, and a null result is reported separately below,
                    // so an unknown service account ends this step with ScriptFailed.
                    serverServiceSecurityIdentifier = FindServerServiceUser();
                }
                catch (Exception ex)
                {
                    return LoggedErrorStatus(ex, StatusCode.ScriptFailed, $"Find Server service user failed", nameof(ConfigureRecorderApiService));
                }

                if (serverServiceSecurityIdentifier == null)
                {
                    return LoggedStatus(Status.ErrorStatus(StatusCode.ScriptFailed), $"Server service user not found", nameof(ConfigureRecorderApiService));
                }

                try
                {
                    // A strong wildcard prefix matches any host name on the port with root path
                    // "/". Its scheme follows encryptionEnabled, so the reservation switches
                    // between http and https.
                    var apiUrlPrefix = UrlPrefix.CreateStrongWildcard(
                        encryptionEnabled ? UrlScheme.Https : UrlScheme.Http,
                        serverConfig.RecorderCommunicationApiPort, "/");
                    var reservation = new UrlReservationAccessControlEntry(serverServiceSecurityIdentifier, true, false);
                    config.EnforceUrlReservation(apiUrlPrefix, new[] { reservation });
                }
                catch (System.ComponentModel.Win32Exception ex)
                {
                    const StatusCode statusCode = StatusCode.ScriptFailed;

                    return LoggedErrorStatus(ex, statusCode, "Enforce URL reservation failed", nameof(ConfigureRecorderApiService));
                }
            }

            return LoggedStatus(Status.SuccessStatus(), null, nameof(ConfigureRecorderApiService));
        }

        /// <summary>
        /// Reserves the server port for the service account, always with the http scheme. No SSL
        /// binding is made for this port here.
        /// </summary>
        private Status ConfigurServerPort(IFileService fileService)
        {
            var serverConfig = new ServerConfig(fileService);

            using (var config = CreateHttpSysConfig())
            {
                // Account lookup and its error handling follow the same pattern as in
                // ConfigureRecorderApiService.
                SecurityIdentifier serverServiceSecurityIdentifier = null;
                try
                {
                    serverServiceSecurityIdentifier = FindServerServiceUser();
                }
                catch (Exception ex)
                {
                    return LoggedErrorStatus(ex, StatusCode.ScriptFailed, "Find Server service user failed", nameof(ConfigurServerPort));
                }

                if (serverServiceSecurityIdentifier == null)
                {
                    return LoggedStatus(Status.ErrorStatus(StatusCode.ScriptFailed), "Server service user not found", nameof(ConfigurServerPort));
                }

                try
                {
                    var serverUrlPrefix = UrlPrefix.CreateStrongWildcard(UrlScheme.Http, serverConfig.ServerPort, "/");
                    var reservation = new UrlReservationAccessControlEntry(serverServiceSecurityIdentifier, true, false);
                    config.EnforceUrlReservation(serverUrlPrefix, new[] { reservation });
                }
                catch (System.ComponentModel.Win32Exception ex)
                {
                    const StatusCode statusCode = StatusCode.ScriptFailed;
                    return LoggedErrorStatus(ex, statusCode, "Enforce URL reservation failed", nameof(ConfigurServerPort));
                }
            }

            return LoggedStatus(Status.SuccessStatus(), null, nameof(ConfigurServerPort));
        }

        #endregion

        #region StaticMethods

        /// <summary>
        /// Creates an instance of HTTP.sys configuration reader. This
        /// object is used to only read configuration and cannot be used
        /// to write or modify the HTTP.sys settings and consecutively
        /// does not require being run as an administrator in order to work.
        /// </summary>
        /// <returns></returns>
        public static IHttpSysConfigReader CreateHttpSysConfigReader()
        {
            return HttpConfigFactory.Instance.CreateConfigReader();
        }

        /// <summary>
        /// Creates an instance of HTTP.sys configuration object. This
        /// object IS used to manage the configuration and can be used
        /// to write or modify the HTTP.sys settings.
        /// </summary>
        /// <returns></returns>
        public static IHttpSysConfig CreateHttpSysConfig()
        {
            return HttpConfigFactory.Instance.CreateConfig();
        }

        /// <summary>
        /// Creates a default SSL configuration for HTTP.sys based on the
        /// certificate with the given thumbprint, ready to be applied.
        /// </summary>
        /// <param name="address">The network address. Use <see cref="IPAddress.Any"/>
        /// for a "wildcard" listener.</param>
        /// <param name="port">The port on <paramref name="address"/> for configuration.</param>
        /// <param name="applicationId">The application bound to this configuration.</param>
        /// <param name="certificateStore">The certificate store the certificate with the
        /// <paramref name="thumbprint"/> is located in.</param>
        /// <param name="thumbprint">The thumbprint of the certificate to use for encryption
        /// in HTTP.sys SSL configuration.</param>
        /// <returns></returns>
        public static ISslConfiguration CreateDefaultConfigFromCertificate(IPAddress address, ushort port, Guid applicationId, StoreName certificateStore, string thumbprint)
        {
            return SslConfigurationFactory.Instance.GetDefaultConfigurationFromCertificate(
                address, port, applicationId, certificateStore, thumbprint);
        }

        public SecurityIdentifier FindServerServiceUser()
        {
            // Reads the logon account of the Windows service named by the OEM resources. A null
            // result means no account was found, and callers report that as an error.
            var serverServiceUserName = VideoOS.Utilities.Security.Account.GetServiceLogOnUser(_oemResources.ServiceName);

            if (serverServiceUserName != null)
            {
                // Convert a local account prefix (".\") to the local computer name
                // so the account can be translated.
                if (serverServiceUserName.StartsWith(@".\", StringComparison.Ordinal))
                {
                    // Example: ".\svc" on machine HOST01 becomes "HOST01\svc". TrimStart strips
                    // the leading dot, and the backslash stays.
                    serverServiceUserName = Environment.MachineName + serverServiceUserName.TrimStart('.');
                }

                // Translate throws if the account name cannot be mapped. Both callers catch that
                // and return ScriptFailed.
                return new NTAccount(serverServiceUserName).Translate(typeof(SecurityIdentifier)) as SecurityIdentifier;
            }
            return null;
        }

        #endregion

        #region Helpers

        private void Log(string logEntry)
        {
            // If the base class has no logger, the message is dropped.
            Logger?.LogInfo(logEntry);
        }

        #endregion
    }
}
