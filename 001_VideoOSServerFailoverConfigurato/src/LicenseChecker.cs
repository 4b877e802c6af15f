/*
 * Answers two license questions. The first is whether the management server reports the failover
 * feature as licensed, queried through a VMO client built from the given server access. The second
 * is what the local safekit executable prints for its license level, reduced to one host-prefixed
 * line. The first reports each kind of failure through a caller-supplied callback and returns
 * false; the second logs failures and returns an empty string.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using VideoOS.Diagnostics.Logging;
using VideoOS.Management.VmoClient;
using VideoOS.Utilities.Validation;

namespace VideoOS.Server.Failover.Configurator
{
    internal static class LicenseChecker
    {
        private static readonly ILog _log = LogManager.GetLogger(FailoverConfigurationHelper.MsFailoverLogName);

        /// <summary>
        /// All four arguments must be non-null. The connection and client are disposed on every
        /// path; only VMO exceptions are caught, and any other exception propagates after disposal.
        /// </summary>
        public static bool CheckIfFailoverFeatureIsLicensed(IServerAccess serverAccess, Action onNotLicensed, Action onUnauthorizedAccess, Action<VmoException> onVmoException)
        {
            serverAccess.NullCheck();
            onNotLicensed.NullCheck();
            onUnauthorizedAccess.NullCheck();
            onVmoException.NullCheck();

            using (var connection = serverAccess.CreateConnection())
            {
                using (var vmoClient = serverAccess.CreateVmoClient(connection))
                {
                    try
                    {
                        if (vmoClient.ManagementServer.IsFeatureLicensed("ManagementServerFailover"))
                        {
                            return true;
                        }
                        
                        onNotLicensed();
                        return false;
                    }
                    catch (VmoUnauthorizedAccessException)
                    {
                        onUnauthorizedAccess();
                        return false;
                    }
                    catch (VmoException e)
                    {
                        onVmoException(e);
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Runs safekit.exe level in the given folder with standard output redirected and no
        /// window. It reads the output on a separate task until the process exits, then extracts
        /// the license text. IO, Win32 and other SystemException failures, such as a missing
        /// executable, are logged and yield an empty string.
        /// </summary>
        public static async Task<string> GetNodeLicenseStatusAsync(string safekitExecutableLocation)
        {
            string commandOutput = string.Empty;
            string output;

            try
            {
                var proc = new System.Diagnostics.Process();
                proc.StartInfo.WorkingDirectory = safekitExecutableLocation;
                proc.StartInfo.FileName = Path.Combine(safekitExecutableLocation, "safekit.exe");
                proc.StartInfo.Arguments = "level";
                proc.StartInfo.RedirectStandardOutput = true;
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.CreateNoWindow = true;
                proc.Start();

                await Task.Factory.StartNew(() =>
                {
                    // Reading the stream to its end before WaitForExit keeps the process from
                    // blocking on a full output pipe.
                    commandOutput = proc.StandardOutput.ReadToEnd();
                    proc.WaitForExit();
                });

                output = GetLicenseInformation(commandOutput);
            }
            catch (System.IO.IOException e)
            {
                _log.LogError("Get license status failed with IO error: " + e.Message);
                return string.Empty;
            }
            catch (System.ComponentModel.Win32Exception e)
            {
                _log.LogError("Get license status failed with Win32 error: " + e.Message);
                return string.Empty;
            }
            catch (SystemException e)
            {
                _log.LogError("Get license status failed with System error: " + e.Message);
                return string.Empty;
            }

            return output;
        }

        /// <summary>
        /// Takes the text after the first case-insensitive match of License and the colon that
        /// follows it. For example, 'License: full' on host srv1 gives the resource label followed
        /// by ': srv1 full'. With no colon, the whole text from License on is kept, and output
        /// lacking the case-sensitive word License yields an empty string.
        /// </summary>
        private static string GetLicenseInformation(string licenseData)
        {
            var hostName = Dns.GetHostName();

            if (string.IsNullOrWhiteSpace(licenseData) || !licenseData.Contains("License"))
            {
                _log.LogError("Get license status failed to return a valid result");
                return string.Empty;
            }

            var idx = licenseData.IndexOf("License", StringComparison.OrdinalIgnoreCase);
            var result = licenseData.Substring(idx);

            var idx2 = result.IndexOf(":", StringComparison.OrdinalIgnoreCase);
            var output = result.Substring(idx2 + 1).TrimStart();

            return Properties.Resources.FailoverWizardForm_LicenseInfoHost + ": " + hostName + " " + output;
        }
    }
}
