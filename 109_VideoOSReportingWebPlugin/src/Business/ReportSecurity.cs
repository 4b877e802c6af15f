using System;
using VideoOS.IdentityServer.Common;
using VideoOS.IdentityServer.Common.Handlers;
using VideoOS.Reporting.Web.Plugin.Settings;
using VideoOS.Reporting.Web.Plugin.Communication;
using VideoOS.Reporting.Web.Plugin.Base;
using VideoOS.Reporting.Web.Plugin.Alarm;
using VideoOS.Reporting.Web.Plugin.Business.Model;
using VideoOS.Utilities.Cryptography;
using VideoOS.WebService.Common;
using VideoOS.WebService.Common.DataCollectorService;
using VideoOS.WebService.Common.SecurityService;

namespace VideoOS.Reporting.Web.Plugin.Business
{
    /// <summary>
    /// Report handling part of security.
    /// </summary>
    public static class ReportSecurity
    {
        private static volatile TokenCache _tokenCache = null;
        private static readonly object _locker = new object();

        /// <summary>
        /// Same lazy, double-checked setup as the data collector cache, but the tokens here are
        /// requested for the "managementserver" scope.
        /// </summary>
        public static TokenCache SecurityTokenCache
        {
            get
            {
                if (_tokenCache == null)
                {
                    lock (_locker)
                    {
                        if (_tokenCache == null)
                        {
                            using (var secretHandler = new SecretHandler(new FileSecretProvider(ConfigSettings.ServerLogFolder, "idp.tmp", "idp.sec")))
                            {
                                secretHandler.EnsureUserEncryptedSecret();
                                var secret = new string(secretHandler.ReadSecret());
                                var tokenCache = new TokenCache(new IdentityServerTokenHandler(new IdentityServerClientSettings(ConfigSettings.AuthorizationServerUri, ConfigSettings.ClientRegistrationId.ToString(), "client_credentials"), "managementserver", secret));
                                tokenCache.Start();
                                _tokenCache = tokenCache;
                            }
                        }
                    }
                }

                return _tokenCache;
            }
        }

        /// <summary>
        /// Authenticates a token and returns information about the authenticated identity.
        /// </summary>
        /// <param name="userToken">Token containing user information after a successful authentication</param>
        /// <returns>Returns information about the authenticated identity</returns>
        public static IdentityTokenInfo AuthenticateToken(string userToken)
        {
            return AuthenticateToken(userToken, ServiceLogger.Instance);
        }

        /// <summary>
        /// Checks if the user behind identityInformation is authorized to perform action securityAction within the namespace namespaceIdentifier on target securityObject
        /// </summary>
        /// <param name="identityInformation">Information about the identity behind the action </param>
        /// <param name="namespaceIdentifier">The action is limited to actions within this namespace</param>
        /// <param name="securityAction">The action to be performed</param>
        /// <param name="securityObject">Target on which the action is performed, e.g. a database name, SystemDefined if not relevant</param>
        /// <returns>True if access is authorized, false otherwise</returns>
        public static bool AuthorizedToRead(IdentityTokenInfo identityInformation, string namespaceIdentifier, string securityAction, string securityObject)
        {
            // A null identity throws, while a failed permission call turns into a
            // ReportServerException.
            if (identityInformation == null)
                throw new ArgumentNullException("identityInformation");

            try
            {
                using (var securityProxy = SecurityProxy.CreateNew(ConfigSettings.AuthorizationServerUri.Host,
                    ConfigSettings.AuthorizationServerUri.Port,
                    ConfigSettings.Secure,
                    SecurityTokenCache,
                    null))
                {
                    // Only one action is asked for, so the answer holds exactly one element.
                    bool[] allowed = securityProxy.HasPermissionByActionList(namespaceIdentifier,
                        identityInformation.Sid, new[] {securityAction}, securityObject);
                    return allowed[0];
                }
            }
            catch (Exception ex)
            {
                // The full exception goes only to the server log, and the caller gets a generic
                // message.
                ServiceLogger.Instance.LogToServerLog(ex, null, LogType.Error);
                throw new ReportServerException("Connection error");
            }
        }

        /// <summary>
        /// Returns null, not an exception, when the token does not resolve to a user with a full
        /// user name. A null or empty token throws.
        /// </summary>
        internal static IdentityTokenInfo AuthenticateToken(string userToken, IServiceLogger logger)
        {
            if (string.IsNullOrEmpty(userToken))
                throw new InvalidParameterException("userToken");

            IdentityTokenInfo identityTokenInfo = null;

            logger.LogToServerLog("Validating the token now.", LogType.Information);
            identityTokenInfo = ServerCommandServiceTokenAndUser.GetCorporateUserInfo(userToken, logger);
            // A user with no full user name is treated the same as a token that failed validation.
            if (identityTokenInfo == null || string.IsNullOrEmpty(identityTokenInfo.FullUserName))
            {
                logger.LogToServerLog("Token validation failed.", LogType.Information);
                return null;
            }

            logger.LogToServerLog("Token was validated; AuthType=Token;Name=" + identityTokenInfo.FullUserName + ";Token=" + identityTokenInfo + ";", LogType.Information);

            return identityTokenInfo;
        }
    }
}
