/*
 * Launches startcaserv.cmd from the web\bin folder under SafekitPath and waits for it to exit. It
 * then checks through FailoverConfigurationHelper that the local machine's certificate authority
 * can be reached with UserPassword. A non-empty message from that check becomes a
 * StartCertificateServerException, so a failed check stops the caller even though the batch file's
 * exit code is ignored.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Server.Failover.Configurator
{
    internal class StartCertificateServer : IConfigurationStep
    {
        public string SafekitPath { get; set; }
        public string UserPassword { get; set; }
        public string LocalMachineFqdn { get; set; }
        private ILog Logger;

        public StartCertificateServer(ILog log)
        {
            Logger = log;
        }

        public async Task ExecuteAsync()
        {
            var proc = new Process();
            proc.StartInfo.WorkingDirectory = Path.Combine(SafekitPath,"web\\bin");
            proc.StartInfo.FileName = Path.Combine(SafekitPath, "web\\bin", "startcaserv.cmd");
            // UserPassword is sent twice, separated by a space, as the batch file's arguments.
            proc.StartInfo.Arguments = UserPassword + " " + UserPassword;
            proc.StartInfo.CreateNoWindow = true;
            proc.StartInfo.UseShellExecute = false;
            proc.Start();
            await Task.Factory.StartNew(() =>
            {
                proc.WaitForExit();
            });

            var result = await FailoverConfigurationHelper.ValidateCertificateAuthorityConnection(Logger, LocalMachineFqdn, UserPassword);
            // A null or empty result means the connection check passed; any other text is used as
            // the exception message.
            if (!string.IsNullOrEmpty(result))
            {
                throw new StartCertificateServerException(result);
            }
        }
    }

    /// <summary>
    /// Thrown by StartCertificateServer with the message returned by the connection check.
    /// </summary>
    [Serializable]
    public class StartCertificateServerException : Exception
    {
        public StartCertificateServerException()
        {

        }

        public StartCertificateServerException(string message)
            : base(message)
        {

        }

        public StartCertificateServerException(string message, Exception innerException)
            : base(message, innerException)
        {

        }

        protected StartCertificateServerException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
    }
}
