/*
 * Holds the public and internal addresses, with the host name defaulting to this machine's DNS
 * name.
 */
using System.Net;

namespace VideoOS.ShareService.Configuration
{
    public class ShareServiceConfiguration
    {
        public string PublicAddress { get; set; } = string.Empty;
        public string InternalAddress { get; set; } = string.Empty;

        public string HostName { get; set; } = Dns.GetHostName();
    }
}
