/*
 * Sends every ILog call to the installer's static LogManager, mapping the four levels to
 * TraceEventType values; the formatted overloads first build the text with the invariant culture
 * and then go through the plain overload.
 */
using System.Diagnostics;
using System.Globalization;
using VideoOS.Diagnostics.Logging;
using LogManager = VideoOS.Installer.Logging.LogManager;

namespace EventServerTaskPlugin
{
    /// <summary>Hands the installer log on as the <see cref="ILog"/> that the key storage and key management write to.</summary>
    internal class LogWrapper : ILog
    {
        /// <summary>
        /// All levels report enabled, so callers that test these flags before logging never skip a
        /// message here.
        /// </summary>
        public bool IsDebugEnabled => true;
        public bool IsInfoEnabled => true;
        public bool IsWarningEnabled => true;
        public bool IsErrorEnabled => true;

        /// <summary>
        /// Nothing is buffered here, so Flush has nothing to do.
        /// </summary>
        public void Flush() { }

        public void LogDebug(string entry) => LogManager.Write(entry, TraceEventType.Verbose);
        /// <summary>
        /// The invariant culture keeps output the same on any machine, so 1.5 formats as "1.5", not
        /// "1,5"; a format that does not match its args throws FormatException from string.Format.
        /// </summary>
        public void LogDebug(string entryFormat, params object[] args) => LogDebug(string.Format(CultureInfo.InvariantCulture, entryFormat, args));
        public void LogInfo(string entry) => LogManager.Write(entry, TraceEventType.Information);
        public void LogInfo(string entryFormat, params object[] args) => LogInfo(string.Format(CultureInfo.InvariantCulture, entryFormat, args));
        public void LogWarning(string entry) => LogManager.Write(entry, TraceEventType.Warning);
        public void LogWarning(string entryFormat, params object[] args) => LogWarning(string.Format(CultureInfo.InvariantCulture, entryFormat, args));
        public void LogError(string entry) => LogManager.Write(entry, TraceEventType.Error);
        public void LogError(string entryFormat, params object[] args) => LogError(string.Format(CultureInfo.InvariantCulture, entryFormat, args));
    }
}
