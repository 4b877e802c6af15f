using VideoOS.Server.Admin;
using VideoOS.ServerConfigurator.CertificateRegistration;

namespace VideoOS.Server.CertificateRegistration
{
    /// <summary>
    /// Wrapper class for the ServerAdmin ILog interface
    /// </summary>
    public class IisHelperLogWrapper : ILog
    {
        /// <summary>
        /// Stored without a null check.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="logger">The logger</param>
        public IisHelperLogWrapper(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// The destination file path for logging
        /// </summary>
        public string FilePath => null;

        /// <summary>
        /// Is logging enabled
        /// </summary>
        public bool Enable { get => true; set { } }

        /// <summary>
        /// Write a log to the destination
        /// </summary>
        /// <param name="log">The log to write</param>
        public void WriteDebugLog(string log)
        {
            // Every debug line is forwarded to the logger at debug level. Unlike the other
            // wrapper, there is no null-conditional call.
            _logger.LogDebug(log);
        }
    }
}
