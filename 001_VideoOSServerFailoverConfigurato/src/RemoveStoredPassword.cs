/*
 * Runs RemoveStoredCypher.ps1 with ServerConfigPath in the shared runspace and awaits it through
 * PowershellHelper.InvokeAndThrowIfErrorAsync. The script is named by a relative path, and the
 * deconfiguration builder runs a SetLocation step shortly before this one.
 */
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Threading.Tasks;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Server.Failover.Configurator
{
    internal class RemoveStoredPassword : IConfigurationStep
    {
        public string ServerConfigPath { get; set; }
        private ILog Log { get; set; }
        private Runspace Runspace { get; set; }
        public RemoveStoredPassword(Runspace runspace, ILog log)
        {
            Runspace = runspace;
            Log = log;
        }

        public async Task ExecuteAsync()
        {
            PowerShell ps = PowerShell.Create();
            ps.Runspace = Runspace;
            ps.AddCommand(@".\RemoveStoredCypher.ps1");
            ps.AddParameter("-ServerConfigPath", ServerConfigPath);
            await PowershellHelper.InvokeAndThrowIfErrorAsync(ps, Log);
        }
    }
}
