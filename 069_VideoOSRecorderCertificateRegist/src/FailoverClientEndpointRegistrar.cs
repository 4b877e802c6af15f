/*
 * Supplies the Failover server's client registration with the identity provider. The constructor
 * hands the base registrar three things: a parameters handler, a file-backed secret provider in
 * the Failover secure data folder, and the Failover service name. The handler builds registration
 * parameters from the client id stored in the Failover config, using a fixed client name and a
 * single scope. It writes the returned authorization server address and client id back into that
 * same config file.
 */
using Failover.UACParts;
using System;
using System.Collections.Generic;
using System.Xml;
using VideoOS.CertificateRegistration.Common;
using VideoOS.Common.EnvironmentServices;
using VideoOS.Utilities.Cryptography;
using VideoOS.Common.Integration;

namespace VideoOS.Recorder.CertificateRegistration
{
    /// <summary>
    /// Client endpoint registrar for Failover
    /// </summary>
    public class FailoverClientEndpointRegistrar : ClientEndpointRegistrarBase
    {
        /// <summary>
        /// The secret provider is given the file names idp.tmp and idp.sec under the Failover
        /// secure data folder.
        /// </summary>
        public FailoverClientEndpointRegistrar()
            : base(new FailoverParametersHandler("Failover Server"),
                new FileSecretProvider(OemResources.Instance.FailoverServer.SecureDataFolder, "idp.tmp", "idp.sec"),
                OemResources.Instance.FailoverServer.ServiceName)
        { }

        internal class FailoverParametersHandler : IRegistrationParametersHandler
        {
            private readonly string _clientName;

            public FailoverParametersHandler(string clientName)
            {
                _clientName = clientName;
            }

            public RegistrationParameters ReadRegistrationParameters(Uri authorizationServerAddress)
            {
                return new RegistrationParameters(
                    EnsureClientRegistrationId(),
                    _clientName,
                    new List<string> { "failoverresponseserver" },
                    authorizationServerAddress);
            }

            /// <summary>
            /// Reads the stored id fresh from the config on each call. An empty or missing value
            /// yields a new random Guid that is not saved here, so two calls before a write return
            /// different ids. A parseable value is reused, and anything else stops the registration
            /// with an exception naming the config path.
            /// </summary>
            private static Guid EnsureClientRegistrationId()
            {
                var failoverConfigSettings = new FailoverConfigSettings(new FileService(), OemResources.Instance.FailoverServer);
                var registerId = failoverConfigSettings.ClientRegistrationId;

                // Try to read or create the registration id
                if (string.IsNullOrEmpty(registerId))
                {
                    return Guid.NewGuid();
                }

                if (Guid.TryParse(registerId, out var id))
                {
                    return id;
                }

                throw new InvalidOperationException("The value " + registerId + " in " + failoverConfigSettings.FailoverConfigPath + " is not a valid client registration id.");
            }

            public bool WriteRegistrationParameters(RegistrationParameters parameters)
            {
                if (parameters is null)
                {
                    throw new ArgumentNullException(nameof(parameters));
                }

                if (parameters.AuthorizationServerAddress is null)
                {
                    throw new ArgumentNullException(nameof(parameters));
                }

                var failoverConfigSettings = new FailoverConfigSettings(new FileService(), OemResources.Instance.FailoverServer)
                {
                    AuthorizationServerAddress = parameters.AuthorizationServerAddress.AbsoluteUri,
                    ClientRegistrationId = parameters.ClientId.ToString()
                };
                try
                {
                    failoverConfigSettings.SaveSettings();
                }
                catch (XmlException)
                {
                    return false;
                }

                return true;
            }
        }
    }
}
