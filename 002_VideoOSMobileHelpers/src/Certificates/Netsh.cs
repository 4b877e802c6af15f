using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace VideoOS.Mobile.Helpers.Certificates
{
    /// <summary>
    /// The Netsh class provides multiple functions that run netsh terminal commands to manipulate firewall and network rules on the computer
    /// </summary>
    public static class Netsh
    {
        /// <summary>
        /// Uses netsh to get the ssl certificate hash of a port. Only works in english version of windows.
        /// </summary>
        /// <param name="ip">The ip passed into the netsh command</param>
        /// <param name="port">The port passed into the netsh command</param>
        /// <returns>The sha hash of the certificate bound to the given port</returns>
        public static string GetSslCertificateHashBindedOnPortEn(string ip, string port)
        {
            // This matches the English "Certificate Hash" label exactly, so localised netsh output
            // returns null.
            return GetSslCertificateHashBindedOnPortNetsh(ip, port, kvps => kvps.FirstOrDefault(x => x.Key.Equals("Certificate Hash", StringComparison.Ordinal)).Value);
        }

        /// <summary>
        /// Uses netsh to get the ssl certificate hash node port.
        /// It is the second value in the returned list.
        /// </summary>
        /// <param name="ip">Ip address passed to netsh</param>
        /// <param name="port">Port passed to netsh</param>
        /// <returns>The sha hash of the certificate bound to the given port</returns>
        public static string GetSslCertificateHashBindedOnPort(string ip, string port)
        {
            // This takes the value by position instead of by label, so it does not depend on the
            // display language. Output with fewer than two pairs gives null.
            return GetSslCertificateHashBindedOnPortNetsh(ip, port, kvps => kvps.Count < 2 ? null : kvps[1].Value);
        }

        /// <summary>
        /// Uses netsh to find the hash for an SSL certificate on a given ip and port
        /// </summary>
        /// <param name="ip">Ip address passed to netsh</param>
        /// <param name="port">Port on the ip address passed to look for bound certificates</param>
        /// <param name="outputToHash">The function used to convert netsh output into a hash</param>
        /// <returns>The sha hash of the certificate on the given ip and port</returns>
        public static string GetSslCertificateHashBindedOnPortNetsh(string ip, string port, Func<IList<KeyValuePair<string, string>>, string> outputToHash)
        {
            try
            {
                if (outputToHash is null)
                {
                    throw new ArgumentNullException(nameof(outputToHash));
                }

                // ip and port are put straight into the argument string, so whitespace or quotes
                // could split it into extra netsh arguments. Such input gives an empty result
                // without starting netsh.
                if (!IsSafeArgument(ip) || !IsSafeArgument(port))
                {
                    return string.Empty;
                }

                string arguments = "http show sslcert ipport=" + ip + ":" + port;
                const string separator = " : ";

                using (var netshOutputProcess = Process.Start(InitNetshProcessStartInfo(arguments)))
                {
                    // Standard output is read to the end before disposing, so the child process
                    // cannot block on a full pipe.
                    string netshOutput = netshOutputProcess.StandardOutput.ReadToEnd();

                    IList<KeyValuePair<string, string>> kvps = StringHelper.ParseOutput(separator, netshOutput);

                    return outputToHash(kvps);
                }
            }
            catch (Exception)
            {
                // Failed to get certificate binded - i.e. no certificate inside the portnumber
                return string.Empty;
            }
        }

        /// <summary>
        /// Checks that a value cannot add further arguments to the netsh command line.
        /// </summary>
        /// <param name="value">The value to be placed in the netsh arguments</param>
        /// <returns>True if the value contains no whitespace or quotes</returns>
        private static bool IsSafeArgument(string value)
        {
            // A null value is let through here, and it then becomes an empty string in the
            // concatenation.
            return value == null || value.All(ch => !char.IsWhiteSpace(ch) && ch != '"');
        }

        /// <summary>
        /// Creates a process start info out of a netsh command and arguments.
        /// </summary>
        /// <param name="args">The netsh arguments</param>
        /// <returns>The created process start info</returns>
        private static ProcessStartInfo InitNetshProcessStartInfo(string args)
        {
            // Redirecting output requires UseShellExecute to be false.
            return new ProcessStartInfo("netsh", args)
            {
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true,
            };
        }
    }
}
