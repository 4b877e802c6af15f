/*
 * Runs the ConfigureAndStartModule.ps1 script on a shared PowerShell runspace, passing the module
 * name, second node, install path, virtual IP and two folders under SqlServerPath as replicated
 * directories. The properties must be set before ExecuteAsync. The relative script path only
 * resolves if the runspace's location is the scripts folder, which SetLocation can set. Script
 * error records are logged at debug level and not rethrown.
 */
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Threading.Tasks;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Server.Failover.Configurator
{
    internal class ConfigureAndStartModule : IConfigurationStep
    {
        public string SecondaryNodeName { get; set; }
        public string ModuleName { get; set; }
        public string SafekitPath { get; set; }
        public string VirtualIp { get; set; }
        public string SqlServerPath { get; set; }
        private Runspace Runspace { get; }
        private ILog Log { get; }

        public ConfigureAndStartModule(Runspace runspace, ILog log)
        {
            Runspace = runspace;
            Log = log;
        }

        public async Task ExecuteAsync()
        {
            var powershell = PowerShell.Create();
            powershell.Runspace = Runspace;

            powershell.AddCommand(@".\ConfigureAndStartModule.ps1");

            powershell.AddParameter("-ModuleName", ModuleName);
            powershell.AddParameter("-SecondNodeName", SecondaryNodeName);
            powershell.AddParameter("-EnvironmentInstallPath", SafekitPath);
            // Both replicated folders sit under SqlServerPath: a value "X" yields "X\DATA" and
            // "X\Log".
            powershell.AddParameter("-ReplicatedDirectory1", System.IO.Path.Combine(SqlServerPath,"DATA"));
            powershell.AddParameter("-ReplicatedDirectory2", System.IO.Path.Combine(SqlServerPath, "Log"));
            powershell.AddParameter("-VirtualIpAddress", VirtualIp);

            try
            {
                await PowershellHelper.InvokeAndThrowIfErrorAsync(powershell, Log);
            }
            catch (ScriptErrorException)
            {
                Log.LogDebug("ConfigureAndStartModule ScriptErrorException - swallowing script error");
            }
        }
    }
}
