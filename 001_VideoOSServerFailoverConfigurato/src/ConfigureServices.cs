/*
 * Runs ConfigureServices.ps1 on the shared runspace, handing it the names of four services read
 * from OemResources.Instance.Server rather than from caller-set properties. Deconfigure picks the
 * -Deconfigure or -Configure switch, and any script error record is rethrown as
 * ScriptErrorException.
 */
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Threading.Tasks;
using VideoOS.Common.Integration;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Server.Failover.Configurator
{
    internal class ConfigureServices : IConfigurationStep
    {
        private Runspace Runspace { get; }
        private ILog Log { get; }

        public bool Deconfigure { get; set; }

        public ConfigureServices(Runspace runspace, ILog log)
        {
            Log = log;
            Runspace = runspace;
        }

        public async Task ExecuteAsync()
        {
            var powershell = PowerShell.Create();
            powershell.Runspace = Runspace;

            powershell.AddCommand(@".\ConfigureServices.ps1");
            // Only the Deconfigure flag is set by the caller; the service names are the same in
            // both modes, so one call shape covers setup and teardown.
            powershell.AddParameter("-ManagementServerServiceName", OemResources.Instance.Server.ManagementServerServiceName);
            powershell.AddParameter("-LogServerServiceName", OemResources.Instance.Server.LogServerServiceName);
            powershell.AddParameter("-EventServerServiceName", OemResources.Instance.Server.EventServerServiceName);
            powershell.AddParameter("-DataCollectorServiceName", OemResources.Instance.Server.DataCollectorServiceName);

            if (Deconfigure)
                powershell.AddParameter("-Deconfigure");
            else
                powershell.AddParameter("-Configure");

            await PowershellHelper.InvokeAndThrowIfErrorAsync(powershell, Log);
        }
    }
}
