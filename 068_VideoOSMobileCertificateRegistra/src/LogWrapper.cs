/*
 * Adapts the portable mobile logging interface onto the certificate-registration logger. Each
 * entry becomes one line: origin, text, and any dump. The severity then picks which logger method
 * receives it.
 */
using System;
using VideoOS.Mobile.Portable.Log;
using VideoOS.ServerConfigurator.CertificateRegistration;
namespace VideoOS.Mobile.CertificateRegistration
{
    internal class LogWrapper : ILog
	{
        /// <summary>
        /// Set once by the constructor and used for every message.
        /// </summary>
        private readonly ILogger _logger;

        public LogWrapper(ILogger logger)
        {
            _logger = logger;
        }

        public void Log(LogContent content, string origin, string text, object dump = null)
        {
            // Formatted with the invariant culture; the "dump : …" suffix is appended only when
            // dump is non-null, otherwise an empty string follows the text.
            var msg = FormattableString.Invariant($"{origin}: {text} {(dump != null ? $"dump : {dump}" : string.Empty)}");
            switch (content)
            {
                case LogContent.Error:
                    _logger.LogError(msg);
                    break;
                case LogContent.Warning:
                    _logger.LogWarning(msg);
                    break;
                case LogContent.Info:
                // Info, Tracing and IL all go to LogInfo; Verbose goes to LogDebug.
                case LogContent.Tracing:
                case LogContent.IL:
                    _logger.LogInfo(msg);
                    break;
                case LogContent.Verbose:
                    _logger.LogDebug(msg);
                    break;
            }
        }
    }
}
