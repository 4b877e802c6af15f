/*
 * Exposes the authorization server address stored in the Incident Manager configuration file as a
 * typed Uri property. Reads and writes both go through the injected configuration file controller
 * under one app-setting key, so the property keeps no state of its own.
 */
using VideoOS.IM.Server.Registrars.Properties;
using VideoOS.Utilities.Configuration;
using VideoOS.Utilities.Validation;

namespace VideoOS.IM.Server.Registrars.Configuration
{
    /// <inheritdoc/>
    public sealed class IncidentManagerOpenIdConnectConfiguration : IOpenIdConnectConfiguration
    {
        private readonly IConfigurationFileController _configurationFileController;
        /// <summary>
        /// App-setting key used for both reading and writing the address, so the getter and setter
        /// always refer to the same entry.
        /// </summary>
        private readonly string _authorizationServerUri = "AuthorizationServerUri";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="configurationFileController">Incident Manager configuration file controller (e.g. Web.config)</param>
        public IncidentManagerOpenIdConnectConfiguration([NotNull]IConfigurationFileController configurationFileController)
        {
            configurationFileController.NullCheck(nameof(configurationFileController));
            _configurationFileController = configurationFileController;
        }

        /// <inheritdoc/>
        public System.Uri AuthorizationServerAddress
        {
            get => _configurationFileController.GetUriAppSetting(_authorizationServerUri);
            set => _configurationFileController.SetOrUpdateAppSetting(_authorizationServerUri, value?.ToString());
        }
    }
}
