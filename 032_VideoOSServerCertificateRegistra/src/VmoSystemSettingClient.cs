using System;
using System.Collections.Generic;
using System.Net;
using VideoOS.IdentityServer.Common;
using VideoOS.IdentityServer.Common.Handlers;
using VideoOS.IdentityServer.Common.Handlers.IdentityServerToken;
using VideoOS.IdentityServer.Common.Utilities;
using VideoOS.Management.VmoClient;

namespace VideoOS.Server.CertificateRegistration
{
    /// <summary>
    /// Converges the use of VMO API to retrieve or replace XProtect server configuration
    /// </summary>
    internal class VmoSystemSettingClient : IVmoSystemSettingClient
    {
        /// <summary>
        /// Timeout passed to the identity provider discovery probe.
        /// </summary>
        private const int IdpDiscoveryTimeout = 3;

        private VmoClient _client;

        private SimpleTokenCache _tokenCache;

        /// <summary>
        /// Initializes a new instance of <see cref="VmoSystemSettingClient"/>
        /// </summary>
        /// <param name="serverAddress">Specifies the record service address</param>
        /// <param name="identityProvider">Specifies the identity server address</param>
        /// <param name="networkCredential">Specifies the network credential being used to access the server</param>
        public VmoSystemSettingClient(Uri serverAddress, Uri identityProvider, NetworkCredential networkCredential)
        {
            if (serverAddress == null)
            {
                throw new ArgumentNullException(nameof(serverAddress));
            }

            ServerConnection settings;

            // Any scheme other than https, including a null identityProvider reaching this line,
            // is not guarded here: a null value throws NullReferenceException rather than
            // ArgumentNullException.
            var discoveryType = identityProvider.Scheme.Equals(Uri.UriSchemeHttps)
                ? IdpDiscoveryType.Https
                : IdpDiscoveryType.Http;
            var idpServerValidation = new IdpServerValidation(new HttpGet(), IdpDiscoveryTimeout, discoveryType, null);

            // Probes the identity provider first; when it reports OAuth support the connection
            // signs in with tokens, otherwise it falls back to user name and password or the
            // default identity. The async check is waited on synchronously, and
            // ConfigureAwait(false) keeps its continuation off the caller's context.
            if (idpServerValidation.ValidateIdpServerAsync(identityProvider).ConfigureAwait(false)
                .GetAwaiter().GetResult().IsOAuthSupported)
            {
                var handler = new IdentityServerWindowsTokenHandler(networkCredential,
                    new IdentityServerClientSettings(identityProvider,
                        "GrantValidatorClient"));

                _tokenCache = new SimpleTokenCache(handler);

                settings = new ServerConnection(serverAddress.Host, serverAddress.Scheme == Uri.UriSchemeHttps,
                    _tokenCache);
            }
            else
            {
                // An empty or null user name, or a null credential, selects the connection without
                // explicit credentials.
                if (!string.IsNullOrEmpty(networkCredential?.UserName))
                {
                    settings = new ServerConnection(serverAddress.Host, networkCredential.UserName,
                        networkCredential.Password);
                }
                else
                {
                    settings = new ServerConnection(serverAddress.Host);
                }
                // Only the credential branch sets the protocol here; the token branch passes the
                // https flag to its constructor instead.
                settings.NetworkProtocol = serverAddress.Scheme.Equals(Uri.UriSchemeHttps)
                    ? NetworkProtocol.Https
                    : NetworkProtocol.Http;
            }

            // Both branches share the port taken from serverAddress, so a default port follows the
            // scheme (for example 443 for https).
            settings.ServerPort = serverAddress.Port;
            _client = new VmoClient(settings);
        }

        /// <summary>
        /// Connects to XProtect VMS server
        /// </summary>
        public void Connect()
        {
            _client.ServerConnection.Connect();
        }

        /// <summary>
        /// Disconnects from XProtect VMS server
        /// </summary>
        public void Disconnect()
        {
            _client.ServerConnection?.Disconnect();
        }

        /// <summary>
        /// Get the value of XProtect server config by the name as key
        /// </summary>
        /// <param name="name">the key of server config</param>
        /// <returns></returns>
        public string GetSystemSetting(string name)
        {
            return _client.ManagementServer.GetSystemSetting(name);
        }

        /// <summary>
        /// Save XProtect server config
        /// </summary>
        /// <param name="name">the key of server config</param>
        /// <param name="value">the value of server config</param>
        public void SetSystemSetting(string name, string value)
        {
            _client.ManagementServer.SetSystemSetting(name, value);
        }

        /// <summary>
        /// XProtect Management Server address
        /// </summary>
        public IEnumerable<Address> ManagementServerAddresses => _client.ManagementServer.Addresses;

        /// <summary>
        /// Remove ManagementServer addresses from XProtect Server
        /// </summary>
        /// <param name="addresses">the addresses need to be removed</param>
        public void RemoveSiteAddresses(IEnumerable<Address> addresses)
        {
            if (addresses == null)
            {
                throw new ArgumentNullException(nameof(addresses));
            }

            var updateSite = false;
            foreach (var address in addresses)
            {
                // Remove runs before the "||" so every address is tried; with the operands
                // swapped, removals would stop after the first success.
                updateSite = _client.ManagementServer.Addresses.Remove(address) || updateSite;
            }

            // Update is sent only when at least one address was actually removed, so an empty or
            // unmatched list causes no server call.
            if (updateSite)
            {
                _client.ManagementServer.Update();
            }
        }

        #region IDisposable Support

        private bool disposedValue = false; // To detect redundant calls.

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    _client?.Dispose();
                    // _tokenCache stays null on the credential path, hence the null-conditional
                    // call.
                    _tokenCache?.Dispose();
                }

                // Set even when disposing is false, so later calls do nothing.
                disposedValue = true;
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable Support
    }
}
