/*
 * Runs ConfigureFirewall.ps1 on the shared runspace with the private binary folder and exactly one
 * of the -Configure or -Deconfigure switches, chosen by Deconfigure. Errors from the script
 * propagate as ScriptErrorException.
 */
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Threading.Tasks;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Server.Failover.Configurator
{
    internal class ConfigureFirewall: IConfigurationStep
    {
        public string PrivateSafekitBinaryFolderPath { get; set; }
        public bool Deconfigure { get; set; }

        private Runspace Runspace { get; }
        private ILog Log { get; }

        public ConfigureFirewall(Runspace runspace, ILog log)
        {
            Log = log;
            Runspace = runspace;
        }

        public async Task ExecuteAsync()
        {
            var powershell = PowerShell.Create();
            powershell.Runspace = Runspace;

            powershell.AddCommand(@".\ConfigureFirewall.ps1");

            // The folder path is sent in both modes, so it must be set even when Deconfigure is
            // true.
            powershell.AddParameter("-PrivateBinFolderLocation", PrivateSafekitBinaryFolderPath);

            if (Deconfigure)
                powershell.AddParameter("-Deconfigure");
            else
                powershell.AddParameter("-Configure");

            await PowershellHelper.InvokeAndThrowIfErrorAsync(powershell, Log);
        }
    }
}
