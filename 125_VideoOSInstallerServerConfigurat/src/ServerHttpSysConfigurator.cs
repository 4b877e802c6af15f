/*
 * Removes the HTTP.SYS settings registered for the server API service on a given port, logging
 * before the attempt and after success.
 */
using System;
using System.Globalization;
using VideoOS.CertificateRegistration.Common;
using VideoOS.Installer.Common.Utilities;
using VideoOS.Installer.Configuration;
using VideoOS.Installer.Logging;
using VideoOS.Utilities.Windows.Http;

namespace VideoOS.Installer.ServerConfiguratorPlugin
{
    /// <summary>
    /// Server Configurator pre-built class to handle adding and deleting the HttpSystem settings
    /// </summary>
    internal static class ServerHttpSysConfigurator
    {
        public static void RemoveServerHttpSysConfigurationAndReservation(ushort port)
        {
            LogManager.Write("Removing HTTP.SYS configuration for server service...");
            try
            {
                var settings = new HttpSysSettings(WellKnownAppIds.ServerApiService, port);
                settings.DeleteSettings();

                LogManager.Write("HTTP.SYS configuration for server service removed...");
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, so a failed removal never aborts the
                // caller; the success message is written only when DeleteSettings returns
                // normally.
                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Exception occurred.\r\nException: {0}", ex));
            }
        }
    }
}
