/*
 * Builds the failover web console address for a host: plain HTTP on port 9010, or HTTPS on port
 * 9453 when useHttps is set.
 */
using System.Globalization;

namespace VideoOS.Server.Failover.Configurator
{
    internal static class WebConsoleHelper
    {
        public static string GetWebConsoleAddress(string fqdn, bool useHttps)
        {
            if (!useHttps)
            {
                return string.Format(CultureInfo.InvariantCulture, "http://{0}:9010", fqdn);
            }

            return string.Format(CultureInfo.InvariantCulture, "https://{0}:9453", fqdn);
        }
    }
}
