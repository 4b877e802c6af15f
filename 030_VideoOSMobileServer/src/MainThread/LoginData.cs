/*
 * Builds the management-server login details once, at construction. Values come from the
 * configuration first. Any supplied basic credentials then overwrite the user name and password
 * and force AdUser to false. Every setter except ServerFqid is private, so ServerFqid is the only
 * value callers can change afterwards.
 */
using System;

using VideoOS.Mobile.Configuration;
using VideoOS.Mobile.LoginThread;
using VideoOS.Mobile.Users;
using VideoOS.Platform;

namespace VideoOS.Mobile.Server.MainThread
{
    public class LoginData : ILoginData
    {
        public LoginData(InternalConfig config, ICredentials basicCredentials)
        {
            Initialize(config, basicCredentials);
        }

        public string Username { get; private set; }
        public string Password { get; private set; }
        public bool AdUser { get; private set; }

        public Uri ServerUri { get; private set; }

        public FQID ServerFqid { get; set; }

        /// <summary>
        /// Return the xpmo Instance id for the service.
        /// </summary>
        public Guid XpmoInstance { get; private set; }

        public bool IsSecured { get; private set; }

        private void Initialize(InternalConfig config, ICredentials basicCredentials)
        {
            // With a null config only the credential fields can be set. ServerUri, IsSecured and
            // XpmoInstance then keep their defaults: null, false and Guid.Empty.
            if (config != null)
            {
                Username = config.ManagementServer.Credentials.UserName;
                // AdUser is true only for the exact, case-sensitive auth type "Negotiate"; any
                // other string, such as "negotiate", yields false.
                AdUser = config.ManagementServer.Credentials.AuthType == "Negotiate";
                Password = config.ManagementServer.Credentials.Password;
                ServerUri = config.ManagementServer.Address.Uri;
                IsSecured = config.ManagementServer.IsSecured;
                XpmoInstance = config.ServerSettings.Identification.ServiceId;
            }
            //when we get basic credentials in constructor
            if (basicCredentials != null)
            {
                AdUser = false;
                Username = basicCredentials.User;
                Password = basicCredentials.Password;
            }
        }
    }
}
