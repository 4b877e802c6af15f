/*
 * Manages the endpoint for the Event Server's events and status channel, which listens one port
 * above the web API port that ServerEndpointRegistrar reads. When the base class applies a
 * certificate, ModifyConfiguration stores the thumbprint as the server endpoints hash in
 * ServiceEndpoints.xml. ConfigurationSettingsSection derives web socket encryption from whether
 * that hash is set. File and XML errors become a logged error status instead of an exception.
 */
using System;
using System.IO;
using VideoOS.CertificateRegistration.Common;
using VideoOS.Common.EnvironmentServices;
using VideoOS.EventServer.Util.Resources;

namespace VideoOS.EventServer.Registrars
{
    /// <summary>
    /// Class that registers/unregisters the Event Server events and alarms proxy endpoint,
    /// and also allows for setting whether it should be encrypted or not (changing http to https).
    /// </summary>
    public sealed class EventsAndStatusServerEndpointRegistrar : HttpSysServerEndpointRegistrationBase
    {
        /// <summary>
        /// Fixed application id for the settings factory; it differs from ServerEndpointRegistrar's
        /// AppId.
        /// </summary>
        private static readonly Guid AppId = new Guid("B09CB484-4756-4580-AA25-23F75EECB29B");

        private readonly IFileService _fileService;
        private readonly string _configurationFileName;
        /// <summary>
        /// Added to the web API port, so the channel uses 22331 + 1 = 22332 when no WebServicePort
        /// setting is found.
        /// </summary>
        private static int _eventsAndStatusPortOffset = 1;

        /// <summary> Initialization </summary>
        public EventsAndStatusServerEndpointRegistrar()
            : base(new HttpSysSettingsFactory(
                    AppId,
                    GetPortFromConfig(),
                    OemResources.EventServerServiceName),
                OemResources.EventServerServiceName)
        {
            _configurationFileName = Path.Combine(OemResources.DataDirectory, "config", "ServiceEndpoints.xml");
            _fileService = new FileService();
        }

        /// <summary>
        /// GetPortFromConfig is not consulted here; the supplied factory carries whatever port and
        /// id it was built with.
        /// </summary>
        public EventsAndStatusServerEndpointRegistrar(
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
                // Only the thumbprint is written and encryptionEnabled plays no part. A blank
                // thumbprint clears the hash, which turns web socket encryption off.
                serviceConfigurationSettings.UpdateWebSocketServerEndpoint(thumbprint);
                serviceConfigurationSettings.SaveSettings();
            }
            catch (Exception e) when (e is System.Xml.XmlException || e is IOException || e is UnauthorizedAccessException)
            {
                // Exceptions other than these three types propagate uncaught.
                string error = $"An error occurred while updating Event Server services 'SecureCommunicationEnabled' value.";
                return LoggedStatus(ServerConfigurator.CertificateRegistration.Status.ErrorStatus(), error, nameof(ModifyConfiguration));
            }
            return LoggedStatus(ServerConfigurator.CertificateRegistration.Status.ErrorStatus(ServerConfigurator.CertificateRegistration.StatusCode.Ok),
                "Updated Event Server Service 'SecureCommunicationEnabled' value.",
                nameof(ModifyConfiguration));
        }
        private void LogSettingsError(string message, string typeName, Exception exception)
        {
            // The returned status is discarded; the call is made only to log the error.
            LoggedStatus(ServerConfigurator.CertificateRegistration.Status.ErrorStatus(), $"{message}: {exception.Message}",typeName);
        }

        /// <summary> Get the port from configuration. </summary>
        private static int GetPortFromConfig()
        {
            return ServerEndpointRegistrar.GetPortFromConfig() + _eventsAndStatusPortOffset;
        }
    }
}
