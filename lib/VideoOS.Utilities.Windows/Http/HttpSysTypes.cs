using System;
using System.Globalization;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;

namespace VideoOS.Utilities.Windows.Http
{
    /// <summary>
    /// The application ids the services register their HTTP.sys certificate bindings under.
    /// </summary>
    public static class WellKnownAppIds
    {
        public static readonly Guid ServerApiService = new Guid("6c1e3a6e-2f2b-4a3e-9d3c-1b5c0f1a7e01");
        public static readonly Guid RecorderApiService = new Guid("6c1e3a6e-2f2b-4a3e-9d3c-1b5c0f1a7e02");
        public static readonly Guid MobileServerApiService = new Guid("6c1e3a6e-2f2b-4a3e-9d3c-1b5c0f1a7e03");
    }

    public enum UrlScheme
    {
        Http,
        Https
    }

    /// <summary>
    /// A URL prefix HTTP.sys reserves, e.g. "https://+:443/".
    /// </summary>
    public sealed class UrlPrefix
    {
        private readonly string _prefix;

        private UrlPrefix(string prefix)
        {
            _prefix = prefix;
        }

        /// <summary>
        /// The prefix for every host name on the port ("+" wildcard); path starts and ends with "/".
        /// </summary>
        public static UrlPrefix CreateStrongWildcard(UrlScheme scheme, ushort port, string path)
        {
            path = "/" + (path ?? string.Empty).Trim('/');
            if (!path.EndsWith("/", StringComparison.Ordinal))
                path += "/";
            return new UrlPrefix(string.Format(CultureInfo.InvariantCulture, "{0}://+:{1}{2}",
                scheme == UrlScheme.Https ? "https" : "http", port, path));
        }

        public override string ToString() => _prefix;
    }

    /// <summary>
    /// Who may listen on (and delegate) a reserved URL.
    /// </summary>
    public sealed class UrlReservationAccessControlEntry
    {
        public UrlReservationAccessControlEntry(SecurityIdentifier securityIdentifier, bool allowListen, bool allowDelegate)
        {
            SecurityIdentifier = securityIdentifier ?? throw new ArgumentNullException(nameof(securityIdentifier));
            AllowListen = allowListen;
            AllowDelegate = allowDelegate;
        }

        public SecurityIdentifier SecurityIdentifier { get; }
        public bool AllowListen { get; }
        public bool AllowDelegate { get; }

        /// <summary>The entry in SDDL: GX grants listening, GW delegation.</summary>
        public string ToSddl()
        {
            string rights = (AllowListen ? "GX" : string.Empty) + (AllowDelegate ? "GW" : string.Empty);
            return "(A;;" + rights + ";;;" + SecurityIdentifier.Value + ")";
        }
    }

    /// <summary>
    /// A certificate bound to an address and port in HTTP.sys.
    /// </summary>
    public interface ISslConfiguration
    {
        IPAddress Address { get; }
        ushort Port { get; }
        Guid ApplicationId { get; }
        byte[] CertificateHash { get; }
        StoreName CertificateStore { get; }
    }

    public class SslConfiguration : ISslConfiguration
    {
        public SslConfiguration(IPAddress address, ushort port, Guid applicationId, byte[] certificateHash, StoreName certificateStore)
        {
            Address = address;
            Port = port;
            ApplicationId = applicationId;
            CertificateHash = certificateHash;
            CertificateStore = certificateStore;
        }

        public IPAddress Address { get; }
        public ushort Port { get; }
        public Guid ApplicationId { get; }
        public byte[] CertificateHash { get; }
        public StoreName CertificateStore { get; }
    }

    public sealed class SslConfigurationFactory
    {
        public static SslConfigurationFactory Instance { get; } = new SslConfigurationFactory();

        /// <summary>
        /// The binding of the certificate with the given thumbprint (hex, spaces allowed).
        /// </summary>
        public ISslConfiguration GetDefaultConfigurationFromCertificate(IPAddress address, ushort port, Guid applicationId, StoreName certificateStore, string thumbprint)
        {
            if (string.IsNullOrWhiteSpace(thumbprint))
                throw new ArgumentException("No certificate thumbprint given.", nameof(thumbprint));
            return new SslConfiguration(address, port, applicationId, HttpSysConfig.ParseHex(thumbprint), certificateStore);
        }
    }
}
