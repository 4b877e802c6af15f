/*
 * Runs ConfigureWebServer.ps1 in the shared runspace and awaits it through
 * PowershellHelper.InvokeAndThrowIfErrorAsync. The script gets the private binary folder, the web
 * console password both as given and as encoded by ProtectionProvider, and the server
 * configuration path.
 */
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Threading.Tasks;
using VideoOS.Common.Integration;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Server.Failover.Configurator
{
    internal class ConfigureWebServer : IConfigurationStep
    {
        public string PrivateSafekitBinaryFolderPath { get; set; }
        public string WebConsolePassword { get; set; }

        private Runspace Runspace { get; }
        private ILog Log { get; }
        public IProtectionProvider ProtectionProvider { get; set; }
        public string ServerConfigPath { get; set; }

        public ConfigureWebServer(Runspace runspace, ILog log)
        {
            Log = log;
            Runspace = runspace;
        }

        public async Task ExecuteAsync()
        {
            var ps = PowerShell.Create();
            ps.Runspace = Runspace;
            // The script is named by a relative path. The builders place a SetLocation step with
            // ConfigurationScriptsPath directly before this step.
            ps.AddCommand(@".\ConfigureWebServer.ps1");
            ps.AddParameter("-PrivateBinFolderLocation", PrivateSafekitBinaryFolderPath);
            ps.AddParameter("-WebServerPassword", WebConsolePassword);
            // ProtectionProvider must be set before ExecuteAsync, because the encoding happens
            // when the step runs, not when it is built.
            var encodedPassword = ProtectionProvider.Encode(WebConsolePassword);
            ps.AddParameter("-EncodedPassword", encodedPassword);

            ps.AddParameter("-ServerConfigPath", ServerConfigPath);
            await PowershellHelper.InvokeAndThrowIfErrorAsync(ps, Log);
        }
    }
}
