/*
 * Manages the Event Server web API endpoint, which covers the /Central, /MapService, /Transact and
 * /LPR paths, and records its certificate in ServiceEndpoints.xml. The port comes from the
 * WebServicePort app setting in the Event Server executable's configuration file next to this
 * assembly. It is read once per process and cached in static fields, which
 * EventsAndStatusServerEndpointRegistrar also uses for its port. ModifyConfiguration writes the
 * thumbprint and encryption flag, then saves.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using VideoOS.Common.EnvironmentServices;
using VideoOS.CertificateRegistration.Common;
using VideoOS.EventServer.Util.Resources;
using VideoOS.ServerConfigurator.CertificateRegistration;

namespace VideoOS.EventServer.Registrars
{
    /// <summary>
    /// Class that registers/unregisters the Event Server web api proxy endpoint,
    /// and also allows for setting whether it should be encrypted or not (changing http to https).
    /// </summary>
    public sealed class ServerEndpointRegistrar : HttpSysServerEndpointRegistrationBase
    {
        /// <summary>
        /// Fixed application id given to the settings factory together with the port and paths.
        /// </summary>
        private static readonly Guid AppId = new Guid("03cf7739-9103-4b87-b81e-89d4fbc7b7fc");

        private readonly IFileService _fileService;
        /// <summary>
        /// Static, so the first GetPortFromConfig call in the process fixes the port for all later
        /// instances and for the events and status registrar.
        /// </summary>
        private static bool _webServicePortRead;
        /// <summary>
        /// Fallback used when the setting is missing, unparsable or outside 1 to 65535.
        /// </summary>
        private static int _webServicePort = 22331;
        private readonly string _configurationFileName;

        private static readonly List<string> RelativeUris = new List<string>()
        {
            "/Central",
            "/MapService",
            "/Transact",
            "/LPR"
        };

        /// <summary> Initialization </summary>
        public ServerEndpointRegistrar()
            : base(new HttpSysSettingsFactory(
                    AppId,
                    GetPortFromConfig(),
                    OemResources.EventServerServiceName,
                    RelativeUris),
                OemResources.EventServerServiceName)
        {
            _configurationFileName = Path.Combine(OemResources.DataDirectory, "config", "ServiceEndpoints.xml");
            _fileService = new FileService();
        }

        public ServerEndpointRegistrar(
            IFileService fileService,
            IHttpSysSettingsFactory httpSysSettingsFactory)
            : base(httpSysSettingsFactory, OemResources.EventServerServiceName)
        {
            _configurationFileName = Path.Combine(OemResources.DataDirectory, "config", "ServiceEndpoints.xml");
            _fileService = fileService;
        }

        /// <summary> Overrides the base method to change the configuration file. </summary>
        protected override ServerConfigurator.CertificateRegistration.Status ModifyConfiguration(bool encryptionEnabled, string thumbprint)
        {
            try
            {
                var serviceConfigurationSettings = new ServiceConfigSettings(_configurationFileName, _fileService,
                    (message, typeName, exception) => LogSettingsError(message,typeName, exception));
                // Stores a blank thumbprint as empty and writes the flag as lowercase "true" or
                // "false".
                serviceConfigurationSettings.UpdateServerEndpoint(encryptionEnabled, thumbprint);
                serviceConfigurationSettings.SaveSettings();
            }
            catch (Exception e) when (e is System.Xml.XmlException || e is IOException || e is UnauthorizedAccessException)
            {
                // Only XML, I/O and access errors become an error status; any other exception
                // propagates.
                string error = $"An error occurred while updating Event Server services 'SecureCommunicationEnabled' value.";
                return LoggedStatus(ServerConfigurator.CertificateRegistration.Status.ErrorStatus(), error, nameof(ModifyConfiguration));
            }
            return LoggedStatus(ServerConfigurator.CertificateRegistration.Status.ErrorStatus(ServerConfigurator.CertificateRegistration.StatusCode.Ok),
                "Updated Event Server Service 'SecureCommunicationEnabled' value.",
                nameof(ModifyConfiguration));
        }
        private void LogSettingsError(string message, string typeName, Exception exception)
        {
            // The status built here is discarded; the call serves only to log the settings error.
            LoggedStatus(ServerConfigurator.CertificateRegistration.Status.ErrorStatus(), $"{message}: {exception.Message}",typeName);
        }

        /// <summary> Get the port from configuration. </summary>
        internal static int GetPortFromConfig()
        {
            // The flag is set even when the value is rejected, so the file is read only once per
            // process. For example, "8080" yields 8080, while "0" or "abc" leaves 22331 in place
            // for every later call.
            if (!_webServicePortRead)
            {
                // reading the the web api port from the EventServer service config
                var assemblyLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                var map = new ExeConfigurationFileMap();
                map.ExeConfigFilename = Path.Combine(assemblyLocation, "VideoOS.Event.Server.exe.config");

                var configuration =
                    ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
                // Each ?. step turns a missing section or key into null instead of an exception,
                // which leaves the default in place.
                var webApiPortValue = configuration?.AppSettings?.Settings?["WebServicePort"]?.Value;
                if (!string.IsNullOrEmpty(webApiPortValue)
                    && int.TryParse(webApiPortValue, out var webApiPort)
                    && webApiPort is > 0 and <= 65535)
                {
                    _webServicePortRead = true;
                    _webServicePort = webApiPort;
                }

                _webServicePortRead = true;
            }

            return _webServicePort;
        }
    }
}
