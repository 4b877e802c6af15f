/*
 * Runs a prepared PowerShell pipeline asynchronously and writes every output, information,
 * warning, error, verbose and debug record into the log as it arrives. Any recorded error becomes
 * a ScriptErrorException. Each configuration step builds its own PowerShell object, hands it here,
 * and decides whether to catch that exception.
 */
using System;
using System.Globalization;
using System.Management.Automation;
using System.Threading.Tasks;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Server.Failover.Configurator
{
    internal static class PowershellHelper
    {
        public static async Task InvokeAndThrowIfErrorAsync(PowerShell powershell, ILog log)
        {
            using (var psOutput = new PSDataCollection<PSObject>())
            {
                // The handlers are attached before BeginInvoke so that records written early in
                // the run are not missed.
                psOutput.DataAdded += (s, e) => LogProgress<PSObject>(log, "output", s, e);
                powershell.Streams.Information.DataAdded += (s, e) => LogProgress<InformationRecord>(log, "information", s, e);
                powershell.Streams.Warning.DataAdded += (s, e) => LogProgress<WarningRecord>(log, "warning", s, e);
                powershell.Streams.Error.DataAdded += (s, e) => LogProgress<ErrorRecord>(log, "error", s, e);
                powershell.Streams.Verbose.DataAdded += (s, e) => LogProgress<VerboseRecord>(log, "verbose", s, e);
                powershell.Streams.Debug.DataAdded += (s, e) => LogProgress<DebugRecord>(log, "debug", s, e);

                var result = powershell.BeginInvoke<PSObject, PSObject>(null, psOutput);

                // EndInvoke rethrows terminating errors; non-terminating errors only set
                // HadErrors, which is checked next.
                await Task.Factory.FromAsync(result, powershell.EndInvoke);

                // Any error will cause an exception
                if (powershell.HadErrors)
                {
                    throw new ScriptErrorException(powershell.Streams.Error);
                }
            }
        }

        private static void LogProgress<T>(ILog log, string description, object sender, DataAddedEventArgs e)
        {
            // Reads the record just added by its index, converts it with the invariant culture and
            // trims it, so that, for example, "  done  " on the output stream is logged as
            // "Command output: done".
            var record = Convert.ToString((sender as PSDataCollection<T>)[e.Index], CultureInfo.InvariantCulture)?.Trim();

            if (string.IsNullOrWhiteSpace(record))
            {
                return;
            }

            // Avoid writing long sequences of spinner or progress characters to log, such as "-----\|||/////",
            // present when Install-Module is running.
            if (record.Length == 1 && char.IsLetterOrDigit(record[0]) == false)
            {
                return;
            }

            log.LogInfo($"Command {description}: {record}");
        }
    }
}
