// Stand-in for the installer framework's VideoOS.Installer.Common: finding and logging in to the management server
// the user names on a page. The addresses come from the server's own answer at /managementserver/.well-known/uris
// (JSON: UnsecureManagementServer, SecureManagementServer, IdentityProvider); the login asks its identity provider
// for a token with the installing user's Windows credentials. Real HTTP to whatever address was entered.
using System;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using VideoOS.IdentityServer.Common.Exceptions;
using VideoOS.IdentityServer.Common.Handlers;
using VideoOS.Installer.Logging;

namespace VideoOS.Installer.Common
{
    public class ManagementServerInfo
    {
        public ManagementServerInfo(Uri httpAddress, Uri httpsAddress, Uri idpAddress)
        {
            HttpAddress = httpAddress;
            HttpsAddress = httpsAddress;
            IDPAddress = idpAddress;
        }

        public Uri HttpAddress { get; }

        public Uri HttpsAddress { get; }

        public Uri IDPAddress { get; }
    }

    public class ServerHelper
    {
        /// <summary>
        /// Asks the server at that address for its addresses. False when it answers without an identity provider; a
        /// server that does not answer gives the WebException.
        /// </summary>
        public bool TryGetManagementServerInfo(Uri managementServerAddress, out ManagementServerInfo info)
        {
            info = null;
            var uris = new UriBuilder(managementServerAddress.Scheme, managementServerAddress.Host, managementServerAddress.Port, "/managementserver/.well-known/uris").Uri;
            var request = (HttpWebRequest)WebRequest.Create(uris);
            request.UseDefaultCredentials = true;
            request.Timeout = 15000;
            UrisData data;
            using (var response = request.GetResponse())
            using (var stream = response.GetResponseStream())
            {
                try
                {
                    data = (UrisData)new DataContractJsonSerializer(typeof(UrisData)).ReadObject(stream);
                }
                catch (SerializationException ex)
                {
                    LogManager.Write("Unreadable answer from " + uris + ": " + ex.Message);
                    return false;
                }
            }
            if (data == null || !Uri.TryCreate(data.IdentityProvider, UriKind.Absolute, out Uri idp))
            {
                return false;
            }
            Uri.TryCreate(data.UnsecureManagementServer, UriKind.Absolute, out Uri http);
            Uri.TryCreate(data.SecureManagementServer, UriKind.Absolute, out Uri https);
            info = new ManagementServerInfo(http ?? managementServerAddress, https ?? managementServerAddress, idp);
            return true;
        }

        /// <summary>
        /// True when the identity provider gives the installing user a token for the management server; false when it
        /// refuses the user.
        /// </summary>
        public static bool TryLoginToCorporate(Uri managementServerAddress, Uri idpAddress)
        {
            var settings = new IdentityServerClientSettings(idpAddress, "GrantValidatorClient", "windows_credentials");
            using (var handler = new IdentityServerWindowsTokenHandler(CredentialCache.DefaultCredentials, settings))
            {
                try
                {
                    return handler.RequestTokenAsync().GetAwaiter().GetResult() != null;
                }
                catch (UnauthorizedException ex)
                {
                    LogManager.Write("Login to " + managementServerAddress + " refused: " + ex.Message);
                    return false;
                }
            }
        }

        [DataContract]
        private class UrisData
        {
            [DataMember] public string UnsecureManagementServer { get; set; }
            [DataMember] public string SecureManagementServer { get; set; }
            [DataMember] public string IdentityProvider { get; set; }
        }
    }
}
