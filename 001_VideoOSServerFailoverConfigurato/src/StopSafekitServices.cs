/*
 * Mirror of StartSafekitServices: runs ConfigureNativeFailoverServices.ps1 with the -Stop switch
 * on the runspace given at construction. The script is found relative to the runspace's location,
 * and script error records propagate as ScriptErrorException.
 */
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Threading.Tasks;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Server.Failover.Configurator
{
    internal class StopSafekitServices : IConfigurationStep
    {
        private readonly Runspace _runSpace;
        private readonly ILog _log;

        public StopSafekitServices(Runspace runSpace, ILog log)
        {
            _runSpace = runSpace;
            _log = log;
        }

        public async Task ExecuteAsync()
        {
            var powershell = PowerShell.Create();
            powershell.Runspace = _runSpace;
            powershell.AddCommand(@".\ConfigureNativeFailoverServices.ps1");
            powershell.AddParameter("-Stop");
            await PowershellHelper.InvokeAndThrowIfErrorAsync(powershell, _log);
        }
    }
}
