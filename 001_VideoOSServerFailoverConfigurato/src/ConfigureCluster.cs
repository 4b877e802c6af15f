/*
 * Builds and runs one call to ConfigureCluster.ps1 on the shared runspace, choosing between a
 * deconfigure call and a configure call from the Deconfigure flag. No catch is present, so any
 * error record left by the script reaches the caller as ScriptErrorException from
 * PowershellHelper.
 */
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Threading.Tasks;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Server.Failover.Configurator
{
    internal class ConfigureCluster : IConfigurationStep
    {
        public string ClusterXmlPath { get; set; }
        public string PrimaryNodeName { get; set; }
        public string PrimaryNodeAddress { get; set; }
        public string SecondaryNodeName { get; set; }
        public string SecondaryNodeAddress { get; set; }
        public string SafekitPath { get; set; }
        public bool Deconfigure { get; set; }
        private Runspace Runspace { get; }
        private ILog Log { get; }

        public ConfigureCluster(Runspace runspace, ILog log)
        {
            Runspace = runspace;
            Log = log;
        }

        public async Task ExecuteAsync()
        {
            var powershell = PowerShell.Create();
            powershell.Runspace = Runspace;

            powershell.AddCommand(@".\ConfigureCluster.ps1");
            powershell.AddParameter("-EnvironmentInstallPath", SafekitPath);

            // When Deconfigure is true, only the install path and the -Deconfigure switch are
            // sent; the cluster file and node names and addresses are ignored and may stay unset.
            if (Deconfigure)
            {
                powershell.AddParameter("-Deconfigure");
            }
            else
            {
                powershell.AddParameter("-Configure");
                // Configure mode passes the cluster XML path with both nodes' names and addresses,
                // with the primary node as the first node.
                powershell.AddParameter("-ClusterFilepath", ClusterXmlPath);
                powershell.AddParameter("-ClusterFirstNodeName", PrimaryNodeName);
                powershell.AddParameter("-ClusterFirstNodeAddress", PrimaryNodeAddress);
                powershell.AddParameter("-ClusterSecondNodeName", SecondaryNodeName);
                powershell.AddParameter("-ClusterSecondNodeAddress", SecondaryNodeAddress);
            }

            await PowershellHelper.InvokeAndThrowIfErrorAsync(powershell, Log);
        }
    }
}
