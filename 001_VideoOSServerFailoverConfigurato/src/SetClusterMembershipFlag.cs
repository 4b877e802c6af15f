/*
 * Runs SetClusterMembership.ps1 on the shared runspace with the server config path, the membership
 * flag, the cluster's local web server URI, the cluster module name and the management server
 * service name from OemResources.Instance. There is no catch, so script error records reach the
 * caller as ScriptErrorException.
 */
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Threading.Tasks;
using VideoOS.Common.Integration;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Server.Failover.Configurator
{
    internal class SetClusterMembershipFlag: IConfigurationStep
    {
        public string ServerConfigPath { get; set; }
        public bool IsClusterMember { get; set; }
        public string ClusterLocalWebserverUriString { get; set; }
        public string ClusterModuleName { get; set; }
        private ILog Log { get; }
        private Runspace Runspace { get; }

        public SetClusterMembershipFlag(Runspace runspace, ILog log)
        {
            Runspace = runspace;
            Log = log;
        }

        public async Task ExecuteAsync()
        {
            var powershell = PowerShell.Create();
            powershell.Runspace = Runspace;

            powershell.AddCommand(@".\SetClusterMembership.ps1");
            powershell.AddParameter("-ServerConfigPath", ServerConfigPath);
            // The flag is sent as text: bool.ToString gives "True" or "False", not a PowerShell
            // switch.
            powershell.AddParameter("-IsClusterMember", IsClusterMember.ToString());
            powershell.AddParameter("-ClusterLocalWebserverUri", ClusterLocalWebserverUriString);
            powershell.AddParameter("-ManagementServerServiceName", OemResources.Instance.Server.ManagementServerServiceName);
            powershell.AddParameter("-ClusterModuleName", ClusterModuleName);

            await PowershellHelper.InvokeAndThrowIfErrorAsync(powershell, Log);
        }
    }
}
