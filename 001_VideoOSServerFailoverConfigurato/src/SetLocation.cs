/*
 * Runs Set-Location on the shared runspace so that relative script paths in later steps, such as
 * .\ConfigureCluster.ps1, resolve against Path. It must run before those steps on the same
 * Runspace instance; a Path that cannot be entered raises an exception.
 */
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Threading.Tasks;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Server.Failover.Configurator
{
    internal class SetLocation : IConfigurationStep
    {
        public string Path { get; set; }
        private Runspace Runspace { get; }
        private ILog Log { get; }

        public SetLocation(Runspace runspace, ILog log)
        {
            Log = log;
            Runspace = runspace;
        }

        public async Task ExecuteAsync()
        {
            var powershell = PowerShell.Create();
            powershell.Runspace = Runspace;

            powershell.AddCommand(@"Set-Location");

            powershell.AddParameter("-Path", Path);

            await PowershellHelper.InvokeAndThrowIfErrorAsync(powershell, Log);
        }
    }
}
