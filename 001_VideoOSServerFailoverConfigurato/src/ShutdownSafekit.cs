/*
 * Starts the safekit executable in SafekitPath with the shutdown argument and no window, then
 * waits for it to exit on a background task. The exit code is not read, so the step completes
 * whatever code the command returns.
 */
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace VideoOS.Server.Failover.Configurator
{
    internal class ShutdownSafekit : IConfigurationStep
    {
        public string SafekitPath { get; set; }

        public async Task ExecuteAsync()
        {
            var proc = new Process();
            proc.StartInfo.WorkingDirectory = SafekitPath;
            proc.StartInfo.FileName = Path.Combine(SafekitPath, "safekit");
            proc.StartInfo.Arguments = "shutdown";
            proc.StartInfo.CreateNoWindow = true;
            proc.StartInfo.UseShellExecute = false;
            proc.Start();
            await Task.Factory.StartNew(() =>
            {
                proc.WaitForExit();
            });
        }
    }
}
