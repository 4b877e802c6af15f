using VideoOS.ServerConfigurator.CertificateRegistration;
using VideoOS.Server.Admin;

namespace VideoOS.Server.CertificateRegistration
{
    /// <summary>
    /// Wrapper class for the ServerAdmin ILog interface
    /// </summary>
    public class ServerAdminLoggerWrapper : ILog
    {
        /// <summary>
        /// May be null. Every write uses a null-conditional call, so a null logger drops messages
        /// without error.
        /// </summary>
        ILogger Logger;

        /// <summary>
        /// Creates a new ServerAdminLoggerWrapper for testing
        /// </summary>
        /// <param name="logger">ILogger logger</param>
        public ServerAdminLoggerWrapper(ILogger logger)
        {
            Logger = logger;
        }

        /// <summary>
        /// Is logging enabled
        /// </summary>
        public bool Enable
        {
            get
            {
                // Always reports enabled, and assigning a value has no effect.
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// The destination file path for logging
        /// </summary>
        public string FilePath
        {
            get
            {
                // Empty because output goes to the wrapped ILogger rather than to a file.
                return "";
            }
        }

        /// <summary>
        /// Write a log to the destination
        /// </summary>
        /// <param name="log">The log to write</param>
        public void WriteDebugLog(string log)
        {
            // Debug messages are recorded at info level.
            Logger?.LogInfo(log);
        }
    }
}
