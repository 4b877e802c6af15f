/*
 * Runs ConfigureNativeFailoverServices.ps1 with the -Start switch on the runspace given at
 * construction, so that runspace's location must already hold the script. It takes no other
 * arguments, and any script error record reaches the caller as ScriptErrorException.
 */
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Threading.Tasks;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Server.Failover.Configurator
{
    internal class StartSafekitServices : IConfigurationStep
    {
        private readonly Runspace _runSpace;
        private readonly ILog _log;

        public StartSafekitServices(Runspace runSpace, ILog log)
        {
            _runSpace = runSpace;
            _log = log;
        }

        public async Task ExecuteAsync()
        {
            var powershell = PowerShell.Create();
            powershell.Runspace = _runSpace;
            powershell.AddCommand(@".\ConfigureNativeFailoverServices.ps1");
            powershell.AddParameter("-Start");
            await PowershellHelper.InvokeAndThrowIfErrorAsync(powershell, _log);
        }
    }
}
