/*
 * Builds the web and mobile client addresses shown on the installation finish page from installer
 * parameters. Both start from the management server host read from MANAGEMENTAPPNAME; the web
 * address also adds the port from HTTPPORT.
 */
using System;
using System.Net;
using VideoOS.Installer.Manager;
using VideoOS.Common.Integration;
using VideoOS.Common.Integration.Communication;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    public static class FinishPageHelper
    {
        public static string LookupWebClientAddress(IInstallerManager installerManager)
        {
            if (installerManager == null)
            {
                throw new ArgumentNullException("installerManager");
            }

            // Resolves the host first, then adds the port that UriHandler parses from the HTTPPORT
            // string.
            var serverAddress = LookupManagementServerAddress(installerManager);
            var httpPortString = installerManager.Parameters["HTTPPORT"];
            return UriHandler.CreateHttpUri(serverAddress, UriHandler.ConvertStringToPort(httpPortString)).AbsoluteUri;
        }

        public static string LookupMobileClientAddress(IInstallerManager installerManager)
        {
            
            return UriHandler.CreateHttpUri(LookupManagementServerAddress(installerManager), false).AbsoluteUri;
        }

        private static string LookupManagementServerAddress(IInstallerManager installerManager)
        {
            var uriString = installerManager.Parameters["MANAGEMENTAPPNAME"];
            Uri uri;
            // When the value parses as an absolute URI only its host is kept; for example, a URI
            // whose host is server01 yields server01. A value that does not parse as an absolute
            // URI is returned unchanged.
            if (Uri.TryCreate(uriString, UriKind.Absolute, out uri))
            {
                // A localhost host is replaced by the host name DNS reports for localhost, so the
                // address carries a machine name rather than localhost.
                if (string.Compare(uri.Host, "localhost", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    uriString = Dns.GetHostEntry("localhost").HostName;
                }
                else
                {
                    uriString = uri.Host;
                }
            }

            return uriString;
        }
    }
}
