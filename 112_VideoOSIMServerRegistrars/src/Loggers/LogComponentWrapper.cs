/*
 * Adapts a certificate registration logger to the ILog interface that IisHelper takes. Debug lines
 * go to that logger, and nothing is written when no logger was given.
 */
using VideoOS.IM.Server.Registrars.Properties;
using VideoOS.Server.Admin;

namespace VideoOS.IM.Server.Registrars.Loggers
{
    /// <summary>
    /// We need to wrap the certificate registration logger as VideoOS.Server.Admin.Utilities.IisHelper
    /// requires ILog
    /// </summary>
    public class LogComponentWrapper : ILog
    {
        private bool _unusedEnable;
        [CanBeNull] private VideoOS.ServerConfigurator.CertificateRegistration.ILogger _logger;

        /// <inheritdoc />
        public bool Enable
        {
            // Logging counts as enabled only when a logger was supplied; a value assigned through
            // the setter does not change the result.
            get => _logger != null;
            set => _unusedEnable = value;
        }

        /// <inheritdoc />
        public string FilePath
        {
            get => "";
        }

        public LogComponentWrapper(VideoOS.ServerConfigurator.CertificateRegistration.ILogger logger)
        {
            _logger = logger;
        }

        /// <inheritdoc />
        public void WriteDebugLog(string log)
        {
            _logger?.LogDebug(log);
        }
    }
}
