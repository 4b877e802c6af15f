/*
 * Provides server-to-server access tokens from a single process-wide token cache.
 * InitializeTokenCache builds that cache once, under a lock with a double null check. It reads the
 * secret held in files under the OEM common application data folder and creates a
 * client-credentials token handler for the configured authorization server and client registration
 * id. It then starts a TokenCache around that handler. GetAccessTokenAsync throws until the cache
 * exists, and otherwise returns the raw text of the token given by RefreshToken.
 */
using System;
using System.Threading.Tasks;
using VideoOS.IdentityServer.Common;
using VideoOS.IdentityServer.Common.Handlers;
using VideoOS.IM.Server.Service.ConfigSettings;
using VideoOS.IM.Server.Service.OEM;
using VideoOS.Utilities.Cryptography;

namespace VideoOS.IM.Server.Service.OidcTokens
{
    /// <summary>
    ///     Service provider to manage S2S tokens
    /// </summary>
    public sealed class S2STokenService : IS2STokenService
    {
        /// <summary>
        /// Volatile so the unlocked null checks see a cache published by another thread.
        /// </summary>
        private static volatile TokenCache _tokenCache = null;
        private static readonly object _locker = new object();

        private static readonly Lazy<IS2STokenService> LazyInstance = new Lazy<IS2STokenService>(() => new S2STokenService());

        private S2STokenService()
        {
        }

        public static IS2STokenService Instance => LazyInstance.Value;

        public void InitializeTokenCache()
        {
            if (_tokenCache == null)
            {
                lock (_locker)
                {
                    // Rechecked inside the lock so two racing callers cannot each build and start
                    // a cache.
                    if (_tokenCache == null)
                    {
                        using (SecretHandler secretHandler = new SecretHandler(new FileSecretProvider(OemResourceService.Instance.CommonApplicationDataFolder, "idp.tmp", "idp.sec")))
                        {
                            // Makes sure the secret is stored in encrypted form before it is read.
                            secretHandler.EnsureUserEncryptedSecret();

                            string s = new string(secretHandler.ReadSecret());

                            var s2SClientSettings = new IdentityServerClientSettings(ConfigSettingsService.Instance.AuthorizationServerUri, ConfigSettingsService.Instance.ClientRegistrationId.ToString(), "client_credentials");
                            var idpClientHandler = new IdentityServerTokenHandler(s2SClientSettings, "managementserver", s);

                            var tokenCache = new TokenCache(idpClientHandler);
                            tokenCache.Start();
                            // Published only after Start, so a thread passing the unlocked check
                            // never gets a cache that has not started.
                            _tokenCache = tokenCache;
                        }
                    }
                }
            }
        }

        [Annotations.NotNull]
        public async Task<string> GetAccessTokenAsync()
        {
            if (_tokenCache == null)
            {
                lock (_locker)
                {
                    // Checked again under the lock to cover an initialization still in progress on
                    // another thread; the exception is thrown only if the cache is still missing.
                    if (_tokenCache == null)
                    {
                        throw new InvalidOperationException("InitializeTokenCache should be called first.");
                    }
                }
            }

            // Every request goes through RefreshToken, and only the raw token string is handed
            // back.
            var token = await _tokenCache.RefreshToken().ConfigureAwait(false);

            return token.RawData;
        }
    }
}
