using System.Net;
using System.Net.NetworkInformation;

namespace VideoOS.Utilities.Network
{
    public static class IPHelper
    {
        /// <summary>
        /// DNS entry of a host; for this machine's own name the entry is built locally when DNS
        /// does not know the name, so a machine outside a DNS zone still resolves itself.
        /// </summary>
        public static IPHostEntry DnsGetHostEntry(string hostNameOrAddress)
        {
            try
            {
                return Dns.GetHostEntry(hostNameOrAddress);
            }
            catch (System.Net.Sockets.SocketException)
            {
                if (!string.Equals(hostNameOrAddress, Dns.GetHostName(), System.StringComparison.OrdinalIgnoreCase))
                    throw;
                return new IPHostEntry { HostName = GetFullCumputerName(), AddressList = new[] { IPAddress.Loopback }, Aliases = new string[0] };
            }
        }

        /// <summary>
        /// This machine's fully qualified name as DNS knows it.
        /// </summary>
        public static string GetHostName() => DnsGetHostEntry(Dns.GetHostName()).HostName;

        /// <summary>
        /// This machine's name joined with its domain ("host.domain"), or the name alone when the
        /// machine is in no domain.
        /// </summary>
        public static string GetFullCumputerName()
        {
            var properties = IPGlobalProperties.GetIPGlobalProperties();
            string domain = properties.DomainName;
            return string.IsNullOrEmpty(domain) || properties.HostName.EndsWith("." + domain, System.StringComparison.OrdinalIgnoreCase)
                ? properties.HostName
                : properties.HostName + "." + domain;
        }
    }
}
