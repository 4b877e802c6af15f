using System;
using VideoOS.Reporting.Web.Plugin.Base;
using VideoOS.Reporting.Web.Plugin.Business;
using VideoOS.Reporting.Web.Plugin.Business.Model;
using VideoOS.Reporting.Web.Plugin.Settings;
using VideoOS.WebService.Common.ServerCommandService;

namespace VideoOS.Reporting.Web.Plugin.Communication
{
    /// <summary>
    /// Holds one process-wide service token shared by all requests, and refreshes it in the
    /// background before it runs out.
    /// </summary>
    class ServerCommandServiceTokenAndUser
    {
        private static object _appPoolSecurityTokenLock = new object();
        /// <summary>
        /// Starts as an already-expired empty token, so the first caller always triggers a login.
        /// </summary>
        private static SecurityToken _appPoolSecurityToken = EmptySecurityToken;

        /// <summary>
        /// Builds a new instance on every read, so each reset gets its own UpdatePending flag and
        /// is already close to expiry.
        /// </summary>
        private static SecurityToken EmptySecurityToken
        {
            get
            {
                return new SecurityToken(string.Empty, DateTime.MinValue, TimeSpan.FromSeconds(1));
            }
        }

        /// <summary>
        /// The token is cached and automatically refreshed.
        /// </summary>
        /// <param name="serviceLogger">A service logger.</param>
        /// <returns>Security token.</returns>
        internal static SecurityToken GetAppPoolSecurityToken(IServiceLogger serviceLogger)
        {
            lock (_appPoolSecurityTokenLock)
            {
                // Returns the current token at once, even while a refresh is pending, so callers
                // may receive an empty or old token until the background login ends.
                if (_appPoolSecurityToken.IsCloseToExpire)
                {
                    RefreshAppPoolSecurityToken(serviceLogger);
                }
                return _appPoolSecurityToken;
            }
        }

        internal static void RefreshAppPoolSecurityToken(IServiceLogger serviceLogger)
        {
            lock (_appPoolSecurityTokenLock)
            {
                // The flag keeps concurrent callers from starting more than one login while one is
                // in flight.
                if (_appPoolSecurityToken.UpdatePending == false)
                {
                    _appPoolSecurityToken.UpdatePending = true;

                    // Make a non-blocking call.
                    System.Threading.Tasks.Task.Factory.StartNew(state => GetSecurityToken(serviceLogger), "GetSecurityToken task", System.Threading.Tasks.TaskCreationOptions.LongRunning);
                }
            }
        }

        internal static IdentityTokenInfo GetCorporateUserInfo(string token, IServiceLogger serviceLogger)
        {
            using (var serverCommandService = ServerCommandServiceProxy.CreateNew(ConfigSettings.AuthorizationServerUri.Host, ConfigSettings.AuthorizationServerUri.Port, ConfigSettings.Secure
                , ReportSecurity.SecurityTokenCache, null))
            {
                // cannot just pass UserInfo across API due to serialization problems

                UserInfo userInfo = null;
                try
                {
                    userInfo = serverCommandService.GetUserInfo(token);
                }
                catch (Exception ex)
                {
                    // if an exception is caught the service is aborted to prevent service to respond to a call in the faulted state.
                    // example ADFS token with signInToken.securityToken being EncryptingSecurityTokenWrapper will raise an exception

                    serverCommandService.Abort();
                    serviceLogger.LogToServerLog(ex, null, LogType.Error);
                    // The original exception is logged only; callers see a generic connection
                    // error.
                    throw new ReportServerException("Connection error");
                }

                // A null user info yields an identity with all fields null rather than an
                // exception.
                if (userInfo == null)
                {
                    // unrecognized user
                    return new IdentityTokenInfo(null, null, null);
                }

                return new IdentityTokenInfo(token, userInfo.name, userInfo.sid);
            }
        }

        /// <summary>
        /// Calls the ServerCommandService to get a security token. 
        /// </summary>
        /// <remarks>
        /// After this call the WCF service is disposed. It should not be used span multiple requests.
        /// </remarks>
        private static void GetSecurityToken(IServiceLogger serviceLogger)
        {
            serviceLogger.LogToServerLog("Getting a new security token.", LogType.Information);

            using (var wcfClient = ServerCommandServiceProxy.CreateNew(ConfigSettings.AuthorizationServerUri.Host, ConfigSettings.AuthorizationServerUri.Port, ConfigSettings.Secure, ReportSecurity.SecurityTokenCache, null))
            {
                SecurityToken securityToken = null;
                try
                {
                    LoginInfo login = wcfClient.Login(Guid.Empty, string.Empty);
                    // TimeToLive is in microseconds and one tick is 100 ns, so 3,600,000,000 µs
                    // times 10 gives a one-hour TimeSpan.
                    securityToken = new SecurityToken(login.Token, login.RegistrationTime, TimeSpan.FromTicks(login.TimeToLive.MicroSeconds * 10));
                }
                catch (Exception ex)
                {
                    serviceLogger.LogToServerLog(ex, null, LogType.Error);
                    wcfClient.Abort();
                }

                // The swap and the clearing of UpdatePending happen under the same lock that
                // readers use, so nobody sees a half-updated token.
                lock (_appPoolSecurityTokenLock)
                {
                    // always update the token - even if it is null?
                    if (securityToken == null)
                    {
                        // After a failed login an expired empty token is stored, so the next
                        // caller starts another login attempt.
                        _appPoolSecurityToken = EmptySecurityToken;
                    }
                    else
                    {
                        _appPoolSecurityToken = securityToken;
                    }

                    // The flag is cleared on the newly stored object; the old object's flag stays
                    // set but is no longer referenced.
                    _appPoolSecurityToken.UpdatePending = false;

                }
            }
        }
    }

    public class SecurityToken
    {
        private readonly TimeSpan _expires;
        private readonly DateTime _registrationTime;

        public bool UpdatePending { get; set; }
        public string Token { get; set; }

        /// <summary>
        /// Returns true if object is half way through its time to live. Then it is time to request a new token.
        /// </summary>
        public bool IsCloseToExpire
        {
            get
            {
                // Refresh begins at half the lifetime: registered at 12:00 with a one-hour life,
                // it counts as close to expiry after 12:30. The registration time is compared with
                // UtcNow, so it has to be in UTC.
                return DateTime.UtcNow > (_registrationTime + _expires -
                                          new TimeSpan(_expires.Ticks / 2));
            }
        }

        public SecurityToken(string token, DateTime registrationTime, TimeSpan expires)
        {
            _expires = expires;
            _registrationTime = registrationTime;
            Token = token;
        }
    }


}
