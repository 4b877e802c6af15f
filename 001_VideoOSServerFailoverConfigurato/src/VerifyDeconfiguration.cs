/*
 * Checks that deconfiguration left no trace of the module by running safekit module listid in
 * SafekitPath and searching its standard output for ModuleName. A match logs an error with the
 * full output and throws VerifyDeconfigurationException; otherwise success is logged. The exit
 * code is not read.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Server.Failover.Configurator
{
    internal class VerifyDeconfiguration:IConfigurationStep
    {
        public string SafekitPath { get; set; }
        public string ModuleName { get; set; }
        public ILog Log { get; }

        public VerifyDeconfiguration(ILog log)
        {
            Log = log;
        }

        public async Task ExecuteAsync()
        {
            var proc = new Process();
            proc.StartInfo.WorkingDirectory = SafekitPath;
            proc.StartInfo.FileName = Path.Combine(SafekitPath, "safekit");
            proc.StartInfo.Arguments = "module listid";
            proc.StartInfo.RedirectStandardOutput = true;
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.CreateNoWindow = true;
            proc.Start();
            string commandOutput = string.Empty;
            await Task.Factory.StartNew(() =>
            {
                // Reading all output before WaitForExit keeps the child process from blocking on a
                // full output pipe while the parent waits.
                commandOutput = proc.StandardOutput.ReadToEnd();
                proc.WaitForExit();
            });

            // Case-insensitive substring search over the whole output: ModuleName "abc" also
            // matches "xABCy", and an empty ModuleName matches at index 0 and fails the check.
            if (commandOutput.IndexOf(ModuleName, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                Log.LogError("Deconfiguration verification failed, " + ModuleName + " module found in cluster configuration: " + commandOutput);
                // Thrown without a message; the details appear only in the log line above.
                throw new VerifyDeconfigurationException();
            }

            Log.LogInfo("Deconfiguration verification success.");
        }
    }

    [Serializable]
    public class VerifyDeconfigurationException : Exception
    {
        public VerifyDeconfigurationException()
        {
        }

        public VerifyDeconfigurationException(string message)
            : base(message)
        {
        }

        public VerifyDeconfigurationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected VerifyDeconfigurationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
