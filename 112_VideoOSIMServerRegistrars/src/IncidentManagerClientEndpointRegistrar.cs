/*
 * Registers Incident Manager as an OpenID Connect client at the identity provider and records the
 * authorization server address it registered with. The default constructor points the shared base
 * registration at the Web.config one folder above the executing assembly, at a file-based secret
 * store in the common application data folder, and at the IM application pool identity. Execute
 * prepares that folder, runs the base registration, and rewrites the configured authorization
 * server address only on success; GetAccountUser supplies the account the base class asks for.
 */
using System;
using System.IO;
using System.Net;
using VideoOS.CertificateRegistration.Common;
using VideoOS.IM.Server.Registrars.Identities;
using VideoOS.IM.Server.Registrars.Loggers;
using VideoOS.IM.Server.Registrars.Configuration;
using VideoOS.IM.Server.Registrars.Properties;
using VideoOS.IM.Server.Service.OEM;
using VideoOS.ServerConfigurator.CertificateRegistration;
using VideoOS.Utilities.Cryptography;
using VideoOS.Utilities.Security;
using VideoOS.Utilities.Validation;
using AccountWrapper = VideoOS.Utilities.Security.AccountWrapper;
using ExeConfigurationRegistrationParametersHandler = VideoOS.CertificateRegistration.Common.ExeConfigurationRegistrationParametersHandler;

namespace VideoOS.IM.Server.Registrars
{
    /// <summary>
    /// Register Incident Manager client (e.g. Web module) as an allowed destination at IDP
    /// </summary>
    public sealed class IncidentManagerClientEndpointRegistrar : ClientEndpointRegistrarBase
    {
        /// <summary>
        /// Application pool whose worker process owner is used as the client account; the default
        /// constructor also passes this name as the service name.
        /// </summary>
        private const string IncidentManagerAppPoolName = "VideoOS IM AppPool";

        [NotNull] private readonly IOemResourceService _oemResourceService;
        [NotNull] private readonly IOpenIdConnectConfiguration _openIdConnectConfiguration;
        [NotNull] private readonly IAppPoolIdentityProvider _appPoolIdentityProvider;

        private static string CurrentBinFolderPath => Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        private static string ConfigFileFolderPath => Path.GetFullPath(Path.Combine(CurrentBinFolderPath, ".."));
        /// <summary>
        /// If the assembly runs from a site's bin folder, this resolves to Web.config in the site
        /// folder itself, because the path steps up one level before combining.
        /// </summary>
        private static string ConfigFilePath => Path.Combine(ConfigFileFolderPath, "Web.config");

        /// <summary>
        /// Default ctor that will be used.
        /// </summary>
        /// <remarks>Needed by resource loader</remarks>
        public IncidentManagerClientEndpointRegistrar() : this(
             OemResourceService.Instance
            , new IncidentManagerOpenIdConnectConfiguration(new Utilities.Configuration.ConfigurationFileController(ConfigFilePath))
            , new ExeConfigurationRegistrationParametersHandler(ConfigFilePath, "Incident Manager Server", new []{"managementserver"}), 
            new FileSecretProvider(OemResourceService.Instance.CommonApplicationDataFolder, "idp.tmp", "idp.sec"),
            IncidentManagerAppPoolName,
            new AppPoolIdentityProvider(new AccountWrapper()))
        {
        }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="oemResourceService">Oem resource service</param>
        /// <param name="openIdConnectConfiguration">Open Id connect configuration</param>
        /// <param name="registrationParametersHandler">Registration parameters handler</param>
        /// <param name="secretProvider">Secret provider that will be used during setting.</param>
        /// <param name="serviceName">Service name that will be used e.g. in IDP application file system</param>
        /// <param name="appPoolIdentityProvider">App pool identity provider</param>
        public IncidentManagerClientEndpointRegistrar([NotNull]IOemResourceService oemResourceService,
            [NotNull]IOpenIdConnectConfiguration openIdConnectConfiguration, [NotNull]IRegistrationParametersHandler registrationParametersHandler,
            [NotNull]ISecretProvider secretProvider, [NotNull]string serviceName, [NotNull]IAppPoolIdentityProvider appPoolIdentityProvider) : base(
            registrationParametersHandler, 
            secretProvider,
            serviceName, 
            false)
        {
            oemResourceService.NullCheck(nameof(oemResourceService));
            openIdConnectConfiguration.NullCheck(nameof(openIdConnectConfiguration));
            appPoolIdentityProvider.NullCheck(nameof(appPoolIdentityProvider));

            _oemResourceService = oemResourceService;
            _openIdConnectConfiguration = openIdConnectConfiguration;
            _appPoolIdentityProvider = appPoolIdentityProvider;
        }

        protected override Status Execute([CanBeNull] NetworkCredential identityServerCredentials, Uri authorizationService)
        {
            // The folder is created first because the default secret provider keeps its files
            // there, and the base registration runs right after.
            if (!Directory.Exists(_oemResourceService.CommonApplicationDataFolder))
            {
                Directory.CreateDirectory(_oemResourceService.CommonApplicationDataFolder);
            }

            var registerClientStatus = base.Execute(identityServerCredentials, authorizationService);
            // StatusCode.None marks a registration without error; any other code leaves the stored
            // address untouched and is returned unchanged.
            if (registerClientStatus.StatusCode == StatusCode.None)
            {
                // Store the authorization service address that was used for the registration
                _openIdConnectConfiguration.AuthorizationServerAddress = new UriBuilder(_openIdConnectConfiguration.AuthorizationServerAddress)
                {
                    Scheme = authorizationService.Scheme,
                    Host = authorizationService.Host,
                    Port = authorizationService.Port,
                    Path = authorizationService.AbsolutePath
                }.Uri;
            }

            return registerClientStatus;
        }

        protected override string GetAccountUser()
        {
            // Resolves the owner of the IM pool's worker process at call time, so the pool must
            // have exactly one running worker process or the lookup throws.
            return _appPoolIdentityProvider.GetAppPoolIdentity(IncidentManagerAppPoolName);
        }
    }
}
