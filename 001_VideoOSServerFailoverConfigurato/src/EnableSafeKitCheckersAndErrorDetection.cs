/*
 * Runs EnableSafeKitCheckersAndErrorDetection.ps1 in the shared runspace, passing the module name
 * and the install path.
 */
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Threading.Tasks;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Server.Failover.Configurator
{
    internal class EnableSafeKitCheckersAndErrorDetection : IConfigurationStep
    {
        public string ModuleName { get; set; }
        public string SafekitPath { get; set; }

        private Runspace Runspace { get; }
        private ILog Log { get; }

        public EnableSafeKitCheckersAndErrorDetection(Runspace runspace, ILog log)
        {
            Runspace = runspace;
            Log = log;
        }

        public async Task ExecuteAsync()
        {
            var ps = PowerShell.Create();
            ps.Runspace = Runspace;
            ps.AddCommand(@".\EnableSafeKitCheckersAndErrorDetection.ps1");
            ps.AddParameter("-ModuleName", ModuleName);
            ps.AddParameter("-EnvironmentInstallPath", SafekitPath);

            try
            {
                // A ScriptErrorException from the script is logged at debug level and dropped, so
                // ExecuteAsync completes normally. Any other exception propagates to the caller.
                await PowershellHelper.InvokeAndThrowIfErrorAsync(ps, Log);
            }
            catch (ScriptErrorException) //Only type of exception that should swallow.
            {
                Log.LogDebug("EnableSafeKitCheckersAndErrorDetection ScriptErrorException - swallowing script error");
            }
        }
    }
}
