/*
 * Manages HTTP.sys certificate bindings and URL reservations by running netsh as a child process
 * and parsing its text output. Reads go through ParseSslConfigurations, and writes build netsh
 * arguments from ISslConfiguration and UrlPrefix values. Enforcing a binding or a reservation
 * first removes any existing one, because netsh will not add over it. The factory hands out the
 * same stateless class under a read-only interface or a full one, and Dispose has nothing to
 * release.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;

namespace VideoOS.Utilities.Windows.Http
{
    public interface IHttpSysConfigReader : IDisposable
    {
        IEnumerable<ISslConfiguration> ReadSslConfigurations();
    }

    public interface IHttpSysConfig : IHttpSysConfigReader
    {
        void DeleteSslConfiguration(ISslConfiguration configuration);

        /// <summary>Binds the certificate, replacing a binding already on the address and port.</summary>
        void EnforceSslConfiguration(ISslConfiguration configuration);

        /// <summary>Reserves the URL for exactly the given entries, replacing an earlier reservation.</summary>
        void EnforceUrlReservation(UrlPrefix prefix, IEnumerable<UrlReservationAccessControlEntry> entries);
    }

    public sealed class HttpConfigFactory
    {
        public static HttpConfigFactory Instance { get; } = new HttpConfigFactory();

        public IHttpSysConfigReader CreateConfigReader() => new HttpSysConfig();

        public IHttpSysConfig CreateConfig() => new HttpSysConfig();
    }

    /// <summary>
    /// Reads and changes the HTTP.sys configuration of this machine through Windows' "netsh http"
    /// command. A failing command throws Win32Exception with its exit code and output.
    /// </summary>
    internal sealed class HttpSysConfig : IHttpSysConfig
    {
        public IEnumerable<ISslConfiguration> ReadSslConfigurations()
        {
            return ParseSslConfigurations(Netsh("http show sslcert"));
        }

        public void DeleteSslConfiguration(ISslConfiguration configuration)
        {
            Netsh("http delete sslcert ipport=" + IpPort(configuration));
        }

        public void EnforceSslConfiguration(ISslConfiguration configuration)
        {
            // Only address and port are compared, so a binding already there from another
            // application or certificate is replaced as well.
            if (ReadSslConfigurations().Any(c => c.Port == configuration.Port && c.Address.Equals(configuration.Address)))
                DeleteSslConfiguration(configuration);
            // {2:B} writes the application id in braces, the appid form netsh takes, and ToHex
            // gives the hash as unbroken hex digits.
            Netsh(string.Format(CultureInfo.InvariantCulture, "http add sslcert ipport={0} certhash={1} appid={2:B} certstorename={3}",
                IpPort(configuration), ToHex(configuration.CertificateHash), configuration.ApplicationId, configuration.CertificateStore));
        }

        public void EnforceUrlReservation(UrlPrefix prefix, IEnumerable<UrlReservationAccessControlEntry> entries)
        {
            try
            {
                Netsh("http delete urlacl url=" + prefix);
            }
            catch (Win32Exception)
            {
                // No earlier reservation.
            }
            Netsh("http add urlacl url=" + prefix + " sddl=D:" + string.Concat(entries.Select(e => e.ToSddl())));
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Reads the blocks of "netsh http show sslcert": lines "Name : value", a block starting
        /// at its "IP:port" line.
        /// </summary>
        internal static List<ISslConfiguration> ParseSslConfigurations(string output)
        {
            var result = new List<ISslConfiguration>();
            // Splitting on '\n' and then trimming also removes '\r', and only "Name : value" lines
            // are kept, so headings and blank lines drop out.
            var lines = output.Split('\n').Select(l => l.Trim()).Where(l => l.Contains(" : ")).ToList();
            for (int i = 0; i < lines.Count; i++)
            {
                var match = Regex.Match(lines[i], @"^IP:port\s+: (.+):(\d+)$");
                if (!match.Success)
                    continue;
                // A block ends at the next IP:port line, and each of its lines is split into key
                // and value at the first " : ".
                var block = lines.Skip(i + 1).TakeWhile(l => !l.StartsWith("IP:port", StringComparison.Ordinal))
                    .ToDictionary(l => l.Substring(0, l.IndexOf(" : ", StringComparison.Ordinal)).Trim(),
                                  l => l.Substring(l.IndexOf(" : ", StringComparison.Ordinal) + 3).Trim());
                string hash, appId, store;
                block.TryGetValue("Certificate Hash", out hash);
                block.TryGetValue("Application ID", out appId);
                block.TryGetValue("Certificate Store Name", out store);
                StoreName storeName;
                // Missing fields fall back to defaults: no application id gives Guid.Empty, no
                // hash gives null, and an absent or unknown store name gives StoreName.My.
                result.Add(new SslConfiguration(
                    IPAddress.Parse(match.Groups[1].Value.Trim('[', ']')),
                    ushort.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture),
                    Guid.TryParse(appId, out var id) ? id : Guid.Empty,
                    string.IsNullOrEmpty(hash) ? null : ParseHex(hash),
                    Enum.TryParse(store, true, out storeName) ? storeName : StoreName.My));
            }
            return result;
        }

        internal static byte[] ParseHex(string hex)
        {
            // Spaces and any other non-hex characters are dropped, so a thumbprint copied as "ab
            // cd" parses to the bytes 0xAB and 0xCD.
            hex = Regex.Replace(hex, @"[^0-9A-Fa-f]", string.Empty);
            var bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = byte.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return bytes;
        }

        private static string ToHex(byte[] bytes) => BitConverter.ToString(bytes).Replace("-", string.Empty);

        private static string IpPort(ISslConfiguration configuration) => configuration.Address + ":" + configuration.Port;

        private static string Netsh(string arguments)
        {
            var start = new ProcessStartInfo("netsh", arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true
            };
            // The output is read to the end before waiting for exit, so a full output pipe cannot
            // leave both the child and the wait blocked forever.
            using (var process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new Win32Exception(process.ExitCode, "netsh " + arguments + ": " + output.Trim());
                return output;
            }
        }
    }
}
