// Stands in for the host SDK (VideoOS.Platform.SDK.UnifiedSDK, VideoOS.Platform.UserContext): user contexts, each
// with its own login and configuration. No server is contacted: a login to a context that has a server address
// issues a token of its own (raising the login's token event) and a logout drops it.
using System;
using System.Collections.Generic;
using System.Net;
using VideoOS.Platform.Login;

namespace VideoOS.Platform
{
    /// <summary>One user's logins (one per server) and the configuration seen through them.</summary>
    public class UserContext
    {
        internal UserContext(List<LoginSettings> loginSettings) { LoginSettings = loginSettings; }
        public List<LoginSettings> LoginSettings { get; }
        public Configuration Configuration { get; } = new Configuration();
        public bool LoggedIn { get; internal set; }
    }
}

namespace VideoOS.Platform.SDK.UnifiedSDK
{
    public static class MultiEnvironment
    {
        public static bool Initialized { get; private set; }

        public static void InitializeUsingUserContext() { Initialized = true; }

        public static UserContext CreateSingleServerUserContext(bool secureOnly, string userName, string password, bool isWindowsAuthentication, Uri uri, string serverType)
        {
            if (uri == null) throw new ArgumentNullException(nameof(uri));
            var credential = isWindowsAuthentication && string.IsNullOrEmpty(userName) ? CredentialCache.DefaultNetworkCredentials : new NetworkCredential(userName, password);
            return new UserContext(new List<LoginSettings> { new LoginSettings(uri, credential, !isWindowsAuthentication) });
        }

        /// <summary>Logs the context in to its servers; false when the context has no server to log in to.</summary>
        public static bool LoginUserContext(UserContext userContext, bool keepLoginAlive)
        {
            if (!Initialized) throw new InvalidOperationException("InitializeUsingUserContext was not called");
            if (userContext == null || userContext.LoginSettings.Count == 0 || userContext.LoginSettings[0].Uri == null) return false;
            foreach (var settings in userContext.LoginSettings) settings.Token = Guid.NewGuid().ToString("N");
            userContext.LoggedIn = true;
            return true;
        }

        public static void Logout(UserContext userContext)
        {
            if (userContext == null) return;
            foreach (var settings in userContext.LoginSettings) settings.Token = null;
            userContext.LoggedIn = false;
        }
    }
}

namespace VideoOS.Platform.SDK.Environment
{
    /// <summary>Present so that callers' using directive for this namespace resolves (no members are called).</summary>
    public static class EnvironmentNamespace { }
}
