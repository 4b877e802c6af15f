/*
 * Reads and stores the Event Server's client registration id through ServiceEndpoints.xml.
 * Initialize must supply a logger before any read or write, because settings errors are reported
 * through it. Each read or write loads a fresh ServiceConfigSettings, so it sees the file as it is
 * at that moment. A read falls back to a new random id without saving it; a write stores the id
 * only when it differs from the stored one.
 */
using System;
using System.Collections.Generic;
using static System.FormattableString;
using VideoOS.CertificateRegistration.Common;
using VideoOS.Common.EnvironmentServices;
using VideoOS.ServerConfigurator.CertificateRegistration;

namespace VideoOS.EventServer.Registrars
{
    /// <summary>
    /// EventServer specific parameters handler for use in client registration
    /// </summary>
    internal class RegistrationParametersHandler : IEventServerClientRegistrationParametersHandler
    {
        private readonly string _configurationFileName;
        private readonly string _serviceName;

        private readonly IFileService _fileService;
        /// <summary>
        /// Passed unchanged into every RegistrationParameters; the default registrar supplies only
        /// "managementserver".
        /// </summary>
        private readonly IReadOnlyCollection<string> _scopes;
        /// <summary>
        /// Null until Initialize runs; LogSettingsError dereferences it.
        /// </summary>
        private ILogger _logger;

        public RegistrationParametersHandler(string configurationFileName,
                                             IFileService fileService,
                                             string serviceName,
                                             IReadOnlyCollection<string> scopes)
        {
            _configurationFileName = configurationFileName;
            _fileService = fileService;
            _serviceName = serviceName;
            _scopes = scopes;
        }

        /// <summary>
        /// Implementation of interface IEventServerClientRegistrationParametersHandler
        /// This is used in EventServerClientEndpointRegistrar.ExecuteInitialize.
        /// </summary>
        public void Initialize(ILogger logger)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        /// <summary>
        /// Implementation of interface IRegistrationParametersHandler
        /// </summary>
        public RegistrationParameters ReadRegistrationParameters(Uri authorizationServerAddress)
        {
            var settings = new ServiceConfigSettings(_configurationFileName, _fileService,
                (message, typeName, exception) => LogSettingsError(message, typeName, exception));
            Guid? tryClientId = settings.GetClientRegistrationId();
            // With no usable stored id, each call generates a new Guid until
            // WriteRegistrationParameters saves one. Two reads before a write therefore return
            // different ids.
            return new RegistrationParameters(
                clientId: tryClientId ?? Guid.NewGuid(),
                serviceName: _serviceName,
                scopes: _scopes,
                authorizationServerAddress: authorizationServerAddress);
        }

        /// <summary>
        /// Implementation of interface IRegistrationParametersHandler
        /// </summary>
        public bool WriteRegistrationParameters(RegistrationParameters parameters)
        {
            var settings = new ServiceConfigSettings(_configurationFileName, _fileService,
                (message, typeName, exception) => LogSettingsError(message, typeName, exception));
            var currentClientId = settings.GetClientRegistrationId();
            // Skips the write when the ids match. Stored A with parameters A leaves the file
            // untouched; stored A with parameters B, or nothing stored, saves B.
            if (currentClientId == null || currentClientId != parameters.ClientId)
            {
                settings.SetClientRegistrationId(parameters.ClientId);
                settings.SaveSettings();
            }
            // A save error is logged through LogSettingsError and thrown, so the registration fails.
            return true;
        }

        private void LogSettingsError(string message, string typeName, Exception exception)
        {
            string error = Invariant($"Error occurred in {typeName}: {message} {exception.Message}");
            _logger.LogError(error);
        }
    }
}
