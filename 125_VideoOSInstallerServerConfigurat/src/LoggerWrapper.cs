using System.Diagnostics;
using System.Globalization;
using VideoOS.Diagnostics.Logging;
using VideoOS.Installer.Interfaces.Logging;

namespace VideoOS.Installer.ServerConfiguratorPlugin
{
    /// <summary>
    /// Wraps the ILog so it can be handed over to IdentityServer
    /// </summary>
    public class LoggerWrapper : VideoOS.Diagnostics.Logging.ILog
    {
        /// <summary>
        /// All log calls are forwarded to this installer log; a null log makes every call throw.
        /// </summary>
        private VideoOS.Installer.Interfaces.Logging.ILog _log;

        /// <summary>
        /// Flag : logdebug is enabled
        /// </summary>
        public bool IsDebugEnabled
        {
            // Every level reports enabled, so callers never skip building messages; filtering, if
            // any, is left to the installer log.
            get { return true; }
        }

        /// <summary>
        /// Flag : loginfo is enabled
        /// </summary>
        public bool IsInfoEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Flag : log warning is enabled
        /// </summary>
        public bool IsWarningEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Flag : log error is enabled
        /// </summary>
        public bool IsErrorEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoggerWrapper"/> class.
        /// </summary>
        public LoggerWrapper(VideoOS.Installer.Interfaces.Logging.ILog log)
        {
            _log = log;
        }

        /// <summary>
        /// Does nothing; entries are written directly.
        /// </summary>
        public void Flush()
        {
        }

        /// <summary>
        /// Logs debug information
        /// </summary>
        /// <param name="entry">logging entry/message</param>
        public void LogDebug(string entry)
        {
            // Debug maps to Verbose, the nearest TraceEventType.
            _log.LogWrite(entry, TraceEventType.Verbose);
        }

        /// <summary>
        /// Logs debug information
        /// </summary>
        /// <param name="entryFormat">logging entry/message</param>
        /// <param name="args">formatting arguments</param>
        public void LogDebug(string entryFormat, params object[] args)
        {
            // Invariant culture keeps numbers and dates in log text the same on every machine
            // locale; a format string that does not match args throws FormatException.
            _log.LogWrite(string.Format(CultureInfo.InvariantCulture, entryFormat, args), TraceEventType.Verbose);
        }

        /// <summary>
        /// Logs error information
        /// </summary>
        /// <param name="entry">logging entry/message</param>
        public void LogError(string entry)
        {
            // Plain entries are passed unformatted, so braces in the text are safe here.
            _log.LogWrite(entry, TraceEventType.Error);
        }

        /// <summary>
        /// Logs error information
        /// </summary>
        /// <param name="entryFormat">logging entry/message</param>
        /// <param name="args">formatting arguments</param>
        public void LogError(string entryFormat, params object[] args)
        {
            _log.LogWrite(string.Format(CultureInfo.InvariantCulture, entryFormat, args), TraceEventType.Error);
        }

        /// <summary>
        /// Logs info
        /// </summary>
        /// <param name="entry">logging entry/message</param>
        public void LogInfo(string entry)
        {
            _log.LogWrite(entry, TraceEventType.Information);
        }

        /// <summary>
        /// Logs info
        /// </summary>
        /// <param name="entryFormat">logging entry/message</param>
        /// <param name="args">formatting arguments</param>
        public void LogInfo(string entryFormat, params object[] args)
        {
            _log.LogWrite(string.Format(CultureInfo.InvariantCulture, entryFormat, args), TraceEventType.Information);
        }

        /// <summary>
        /// Logs warning
        /// </summary>
        /// <param name="entry">logging entry/message</param>
        public void LogWarning(string entry)
        {
            _log.LogWrite(entry, TraceEventType.Warning);
        }

        /// <summary>
        /// Logs warning
        /// </summary>
        /// <param name="entryFormat">logging entry/message</param>
        /// <param name="args">formatting arguments</param>
        public void LogWarning(string entryFormat, params object[] args)
        {
            _log.LogWrite(string.Format(CultureInfo.InvariantCulture, entryFormat, args), TraceEventType.Warning);
        }
    }
}
