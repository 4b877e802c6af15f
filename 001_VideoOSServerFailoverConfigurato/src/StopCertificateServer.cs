/*
 * Launches stopcaserv.cmd from the web\bin folder under SafekitPath, with no arguments and no
 * window, and waits for it on a background task. Its exit code is not checked, and unlike
 * StartCertificateServer no connection check follows.
 */
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace VideoOS.Server.Failover.Configurator
{
    internal class StopCertificateServer : IConfigurationStep
    {
        public string SafekitPath { get; set; }

        public async Task ExecuteAsync()
        {
            var proc = new Process();
            proc.StartInfo.WorkingDirectory = Path.Combine(SafekitPath,"web\\bin");
            proc.StartInfo.FileName = Path.Combine(SafekitPath, "web\\bin", "stopcaserv.cmd");
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.CreateNoWindow = true;
            proc.Start();
            await Task.Factory.StartNew(() =>
            {
                proc.WaitForExit();
            });
        }
    }
}
