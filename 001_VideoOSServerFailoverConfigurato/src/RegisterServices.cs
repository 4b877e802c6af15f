/*
 * Runs ServerConfigurator.exe from ServerConfiguratorPath with /register against IdpAddress, waits
 * for it to exit, and logs its output and exit code. It throws RegisterServicesException on a
 * non-zero exit code. Deconfigure only decides whether /overridelocalmanagementserver is added.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Server.Failover.Configurator
{
    class RegisterServices : IConfigurationStep
    {
        public string ServerConfiguratorPath { get; set; }
        public string IdpAddress { get; set; }
        private ILog Log { get; }
        public bool Deconfigure { get; set; }

        public RegisterServices(ILog log)
        {
            Log = log;
        }

        public async Task ExecuteAsync()
        {
            var proc = new Process();
            proc.StartInfo.WorkingDirectory =ServerConfiguratorPath;
            proc.StartInfo.FileName = Path.Combine(ServerConfiguratorPath,"ServerConfigurator.exe");
            if (!Deconfigure)
            {
                // Example: IdpAddress mgmt01 gives /register /managementserveraddress=mgmt01
                // /overridelocalmanagementserver /quiet.
                proc.StartInfo.Arguments = "/register /managementserveraddress=" + IdpAddress + " /overridelocalmanagementserver" + " /quiet";
            }
            else
            {
                proc.StartInfo.Arguments = "/register /managementserveraddress=" + IdpAddress + " /quiet";
            }
            // Redirecting standard output requires UseShellExecute false, and the output must then
            // be read, or the child can block once the pipe buffer fills.
            proc.StartInfo.RedirectStandardOutput = true;
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.CreateNoWindow = true;

            proc.Start();
            var commandOutput = string.Empty;
            // ReadToEnd comes before WaitForExit so the pipe is drained while the process runs.
            // Both blocking calls run on a thread-pool task so that the caller can await them.
            await Task.Factory.StartNew(() =>
            {
                commandOutput = proc.StandardOutput.ReadToEnd();
                proc.WaitForExit();
            });

            Log.LogInfo("Server configurator output: {0}{1}", Environment.NewLine, commandOutput);  
            Log.LogInfo("Server configurator exit code: {0}", proc.ExitCode);
            if (proc.ExitCode != 0)
            {
                Log.LogError("Unsuccessful exit code detected.");
                // The exception carries no message; the details are in the output logged above.
                throw new RegisterServicesException();
            }
        }

    }

    [Serializable]
    public class RegisterServicesException : Exception
    {
        public RegisterServicesException() { }
        public RegisterServicesException(string message) : base(message) { }
        public RegisterServicesException(string message, Exception innerException) : base(message, innerException) { }
        protected RegisterServicesException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
