// Stand-in for the installer framework's VideoOS.Installer.Common: the check of a server address a page was given.
using System;

namespace VideoOS.Installer.Common
{
    public static class HostHelper
    {
        /// <summary>
        /// A server address as a user types it: a host name or IP address, or an http/https address with an optional
        /// port ("server" reads as http://server/). The address is the server's root; anything else is refused.
        /// </summary>
        public static bool ValidateAddress(string address, out Uri uri)
        {
            uri = null;
            if (string.IsNullOrWhiteSpace(address))
                return false;
            string text = address.Trim();
            if (!text.Contains("://"))
                text = Uri.UriSchemeHttp + "://" + text;
            if (!Uri.TryCreate(text, UriKind.Absolute, out Uri parsed)
                || (parsed.Scheme != Uri.UriSchemeHttp && parsed.Scheme != Uri.UriSchemeHttps)
                || Uri.CheckHostName(parsed.Host) == UriHostNameType.Unknown
                || parsed.AbsolutePath != "/" || !string.IsNullOrEmpty(parsed.Query))
                return false;
            uri = parsed;
            return true;
        }
    }
}
