/*
 * Runs DisableSafeKitCheckersAndErrorDetection.ps1 on the shared runspace for the module named by
 * ModuleName under SafekitPath. There is no deconfigure mode; the same two arguments are always
 * sent.
 */
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Threading.Tasks;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Server.Failover.Configurator
{
    internal class DisableSafeKitCheckersAndErrorDetection : IConfigurationStep
    {
        public string ModuleName { get; set; }
        public string SafekitPath { get; set; }

        private Runspace Runspace { get; }
        private ILog Log { get; }

        public DisableSafeKitCheckersAndErrorDetection(Runspace runspace, ILog log)
        {
            Runspace = runspace;
            Log = log;
        }

        public async Task ExecuteAsync()
        {
            var powershell = PowerShell.Create();
            powershell.Runspace = Runspace;

            powershell.AddCommand(@".\DisableSafeKitCheckersAndErrorDetection.ps1");
            powershell.AddParameter("-ModuleName", ModuleName);
            powershell.AddParameter("-EnvironmentInstallPath", SafekitPath);

            // A ScriptErrorException built from the script's error records is logged at debug
            // level and dropped, so the caller continues; terminating errors and other exceptions
            // still escape this method.
            try
            {
                await PowershellHelper.InvokeAndThrowIfErrorAsync(powershell, Log);
            }
            catch (ScriptErrorException)
            {
                Log.LogDebug("DisableSafeKitCheckersAndErrorDetection ScriptErrorException - swallowing script error");
            }
        }
    }
}
