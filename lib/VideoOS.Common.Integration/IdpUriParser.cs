// The identity provider's authority (its issuer address), formed from the management server's address: the identity
// provider runs under the management server's web site, at /IDP unless an authority already names another path.
using System;

namespace VideoOS.Common.Integration
{
    public static class IdpUriParser
    {
        public const string DefaultPath = "IDP";

        public static string FormatAuthority(Uri address) => FormatAuthority(address, null);

        /// <summary>The address's scheme, host and port with the current authority's path (or /IDP).</summary>
        public static string FormatAuthority(Uri address, string currentAuthority)
        {
            if (address == null)
                throw new ArgumentNullException(nameof(address));
            string path = Uri.TryCreate(currentAuthority, UriKind.Absolute, out Uri current) && current.AbsolutePath.Trim('/').Length > 0
                ? current.AbsolutePath.Trim('/')
                : DefaultPath;
            return new UriBuilder(address.Scheme, address.Host, address.Port, path).Uri.ToString().TrimEnd('/');
        }
    }
}
