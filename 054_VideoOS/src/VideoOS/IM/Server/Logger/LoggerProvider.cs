/*
 * Provides one shared instance that holds the process ILog and an IAuditLogger built on it.
 * InitLogger must run before the Logger or AuditLogger getters, which otherwise throw
 * InvalidOperationException. InitLogger also hooks LogManager.ModifyLogParameter, so file-log
 * Filename and Archive paths are placed under the given path. Calling InitLogger again replaces
 * both loggers.
 */
using VideoOS.Diagnostics.Logging;
using VideoOS.IM.Server.Logger.AuditLog;
using VideoOS.Utilities.Validation;

namespace VideoOS.IM.Server.Logger
{
    /// <summary>
    /// Singleton used to log messages to the Incident Manager log file.
    /// </summary>
    public sealed class LoggerProvider : ILoggerProvider
    {
        /// <summary>
        /// This is the one lock shared by InitLogger and both property getters.
        /// </summary>
        private static readonly object _locker = new object();

        /// <summary>
        /// Lazy&lt;T&gt; created with only a factory is thread-safe by default, so only one
        /// instance is ever built.
        /// </summary>
        private static readonly System.Lazy<ILoggerProvider> LazyInstance
                        = new System.Lazy<ILoggerProvider>(() => new LoggerProvider());

        [CanBeNull]
        private ILog _logger;
        [CanBeNull]
        private AuditLog.IAuditLogger _auditLogger;

        /// <summary>
        /// This is the base directory for rewritten log file paths. It is empty until InitLogger
        /// sets it.
        /// </summary>
        [NotNull]
        private string _loggerPath = string.Empty;
        [NotNull]
        private string _logfile = string.Empty;

        private const string LoggerName = "IncidentManagerWebApi";

        /// <summary>
        /// Gets the instance of <see cref="LoggerProvider"/>.
        /// </summary>
        public static ILoggerProvider Instance
        {
            get { return LazyInstance.Value; }
        }

        private LoggerProvider()
        {
        }

        /// <summary>
        /// Gets the logger.
        /// </summary>
        /// <value>
        /// The logger.
        /// </value>
        public ILog Logger
        {
            get
            {
                // A non-null value is returned without locking. A null read waits for any
                // InitLogger in progress and rechecks, and throws only if it is still null.
                if (_logger is null)
                {
                    lock (_locker)
                    {
                        if (_logger is null)
                        {
                            throw new System.InvalidOperationException("InitLogger should be called first.");
                        }
                    }
                }

                return _logger;
            }
        }

        /// <summary>
        /// Gets the audit logger.
        /// </summary>
        /// <value>
        /// The audit logger.
        /// </value>
        public AuditLog.IAuditLogger AuditLogger
        {
            get
            {
                if (_auditLogger is null)
                {
                    lock (_locker)
                    {
                        if (_auditLogger is null)
                        {
                            throw new System.InvalidOperationException("InitLogger should be called first.");
                        }
                    }
                }

                return _auditLogger;
            }
        }

        /// <summary>
        /// Initializes the logger.
        /// </summary>
        public void InitLogger([NotNull] string loggerPath)
        {
            loggerPath.NullCheck();

            lock (_locker)
            {
                // Both fields are cleared before being rebuilt. A reader that sees null meanwhile
                // blocks on the lock and then gets the new value.
                _logger = null;
                _auditLogger = null;

                _loggerPath = loggerPath;

                // Removing the handler before adding it keeps exactly one subscription, however
                // many times InitLogger runs. Removing an absent handler does nothing.
                LogManager.ModifyLogParameter -= LogManager_ModifyLogParameter;
                LogManager.ModifyLogParameter += LogManager_ModifyLogParameter;

                // The handler is attached before the logger is requested, so path parameters
                // raised while it is created are already rewritten.
                _logger = LogManager.GetLogger(LoggerName);
                // The new audit logger shares this ILog but has no writer yet. It drops entries
                // until its own Initialize is called.
                _auditLogger = new AuditLogger(_logger);
            }
        }

        private void LogManager_ModifyLogParameter(object sender, LogManager.LogInitializeParameterEventArgs e)
        {
            // Only the File log type's Filename and Archive keys are changed. Every other
            // parameter passes through unchanged.
            if (e.LogType == "File" && (e.Key == "Filename" || e.Key == "Archive"))
            {
                // For example, "~/logs/im.log" becomes "\logs\im.log", which is rooted, so it
                // becomes "logs\im.log". Combined with "C:\Data" it gives "C:\Data\logs\im.log".
                // Without the trim, Path.Combine would drop _loggerPath and keep the rooted path
                // alone.
                string s = (string)e.Value2;
                s = s.Replace("~", "");
                s = s.Replace("/", "\\");
                if (System.IO.Path.IsPathRooted(s))
                    s = s.TrimStart(new char[] { '\\' });

                // Only the resolved Filename is kept in _logfile. The Archive path is set on the
                // event but not stored.
                if (e.Key == "Filename")
                {
                    _logfile = System.IO.Path.Combine(_loggerPath, s);
                    e.Value = _logfile;
                }
                else
                {
                    e.Value = System.IO.Path.Combine(_loggerPath, s);
                }
            }
        }
    }
}
