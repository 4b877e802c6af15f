/*
 * Runs ConfigureHTTPS.ps1 on the shared runspace, always passing HttpsPassword and SafekitPath,
 * and adding both node addresses only when configuring. Script error records raise
 * ScriptErrorException in PowershellHelper, which this step catches and logs at debug level, so
 * HTTPS script errors do not stop the caller; other exceptions still propagate.
 */
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Threading.Tasks;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Server.Failover.Configurator
{
    internal class ConfigureHttps : IConfigurationStep
    {
        public string SafekitPath { get; set; }
        public string PrimaryNodeAddress { get; set; }
        public string SecondaryNodeAddress { get; set; }
        /// <summary>
        /// Sent as the -userpwd argument in both configure and deconfigure calls.
        /// </summary>
        public string HttpsPassword { get; set; }
        public bool Deconfigure { get; set; }
        private Runspace Runspace { get; }
        private ILog Log { get; }


        public ConfigureHttps(Runspace runspace, ILog log)
        {
            Log = log;
            Runspace = runspace;
        }

        public async Task ExecuteAsync()
        {
            var powershell = PowerShell.Create();
            powershell.Runspace = Runspace;

            powershell.AddCommand(@".\ConfigureHTTPS.ps1");
            powershell.AddParameter("-userpwd", HttpsPassword);
            powershell.AddParameter("-skbase", SafekitPath);

            // The node addresses go to the script's machine hostname parameters, primary as
            // machine 1 and secondary as machine 2.
            if (!Deconfigure)
            {
                powershell.AddParameter("-Configure");
                powershell.AddParameter("-machine1hostname", PrimaryNodeAddress);
                powershell.AddParameter("-machine2hostname", SecondaryNodeAddress);
            }
            else
            {
                powershell.AddParameter("-Deconfigure");
            }

            try
            {
                await PowershellHelper.InvokeAndThrowIfErrorAsync(powershell, Log);
            }
            catch (ScriptErrorException)
            {
                Log.LogDebug("ConfigureHTTPS ScriptErrorException - swallowing script error.");
            }
        }
    }
}
