/*
 * Runs InstallModule.ps1 on the shared runspace for the module named by ModuleName, in configure
 * or deconfigure mode as chosen by Deconfigure. Errors from the script surface as
 * ScriptErrorException.
 */
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Threading.Tasks;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Server.Failover.Configurator
{
    internal class InstallModule : IConfigurationStep
    {
        public string ModuleName { get; set; }
        public string SafekitPath { get; set; }
        public string ConfigurationScriptsPath { get; set; }
        public bool Deconfigure { get; set; }
        private Runspace Runspace { get; }
        private ILog Log { get; }

        public InstallModule(Runspace runspace, ILog log)
        {
            Log = log;
            Runspace = runspace;
        }

        public async Task ExecuteAsync()
        {
            var powershell = PowerShell.Create();
            powershell.Runspace = Runspace;

            powershell.AddCommand(@".\InstallModule.ps1");

            powershell.AddParameter("-ModuleName", ModuleName);
            powershell.AddParameter("-EnvironmentInstallPath", SafekitPath);

            if (Deconfigure)
            {
                powershell.AddParameter("-Deconfigure");
            }
            else
            {
                powershell.AddParameter("-Configure");
                // Configure mode also sends the module package path, built from
                // ConfigurationScriptsPath and ModuleName plus ".safe": folder "S" and name "m"
                // give "S\m.safe". ConfigurationScriptsPath is only read here, so it may be unset
                // when deconfiguring.
                powershell.AddParameter("-ModulePath", System.IO.Path.Combine(ConfigurationScriptsPath, ModuleName + ".safe"));
            }

            await PowershellHelper.InvokeAndThrowIfErrorAsync(powershell, Log);
        }
    }
}
