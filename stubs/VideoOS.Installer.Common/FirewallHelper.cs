// Stand-in for the installer framework's firewall helper (VideoOS.Installer.Common.Utilities): inbound TCP rules of the
// Windows firewall, made and removed through "netsh advfirewall firewall". Where netsh is missing or refuses, the
// caller gets a FirewallException.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using VideoOS.Installer.Logging;

namespace VideoOS.Installer.Common.Utilities
{
    public static class FirewallHelper
    {
        /// <summary>Allows inbound TCP on the ports under the rule's name.</summary>
        public static void CreateRule(string ruleName, int[] ports)
        {
            if (ports == null || ports.Length == 0)
                throw new FirewallException("No ports given for firewall rule " + ruleName);
            Netsh(string.Format(CultureInfo.InvariantCulture, "advfirewall firewall add rule name=\"{0}\" dir=in action=allow protocol=TCP localport={1}",
                ruleName, string.Join(",", ports.Select(p => p.ToString(CultureInfo.InvariantCulture)))));
        }

        /// <summary>Removes every rule of that name.</summary>
        public static void RemoveRule(string ruleName)
        {
            Netsh(string.Format(CultureInfo.InvariantCulture, "advfirewall firewall delete rule name=\"{0}\"", ruleName));
        }

        private static void Netsh(string arguments)
        {
            LogManager.Write("netsh " + arguments);
            try
            {
                using (var process = Process.Start(new ProcessStartInfo("netsh", arguments) { UseShellExecute = false, CreateNoWindow = true, RedirectStandardOutput = true }))
                {
                    string output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    if (process.ExitCode != 0)
                        throw new FirewallException("netsh ended with " + process.ExitCode + ": " + output.Trim());
                }
            }
            catch (Win32Exception ex)
            {
                throw new FirewallException("netsh could not be started: " + ex.Message, ex);
            }
        }
    }

    public class FirewallException : Exception
    {
        public FirewallException(string message, Exception innerException = null) : base(message, innerException)
        {
        }
    }
}
