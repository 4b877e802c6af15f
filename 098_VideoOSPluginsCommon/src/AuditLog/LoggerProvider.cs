/*
 * Resolves the Log Server URI registered for the current management server and, once one is found,
 * creates the named logger and the log writer that AuditLogger writes through. Until Initialize
 * succeeds, LogWritter and Logger stay null and IsInitialized is false.
 */
using VideoOS.Diagnostics.Logging;
using VideoOS.LogServer.Communication.Writers;
using VideoOS.Platform;
using static VideoOS.Platform.Configuration;
using System;
using System.Linq;


// ReSharper disable once CheckNamespace
namespace VideoOS.Plugins.Common.AuditLog
{
    public sealed class LoggerProvider : ILoggerProvider
    {
        private readonly string _loggerName;
        private bool _isInitialized = false;
        private ILogWriter _logWriter;
        private ILog _logger;
        /// <summary>
        /// Service type id compared against each registered service to pick out the Log Server
        /// entry.
        /// </summary>
        private static readonly Guid LogServerId = new Guid("{3d6f1153-92ad-43f1-b467-9482ffd291b2}");
        public bool IsInitialized { get => _isInitialized; }
        public ILogWriter LogWritter { get => _logWriter; }
        public ILog Logger { get => _logger; }

        public LoggerProvider(string loggerName)
        {
            _loggerName = loggerName;
        }

        /// <summary>
        /// Does nothing after a successful run; when no Log Server is registered or an exception is
        /// caught, the state is left unset and a later call tries again.
        /// </summary>
        public void Initialize()
        {
            if (_isInitialized )
            {
                return;;
            }

            try
            {
                var logServerUri = GetLogServerUri();
                if (logServerUri != null)
                {
                    _logger = LogManager.GetLogger(_loggerName);
                    _logWriter = LogWriterFactory.Create(_logger, logServerUri);
                    _isInitialized = true;
                }
            }
            catch (Exception ex)
            {
                EnvironmentManager.Instance.Log(true, "AuditLogger", "Exception thrown during the initialization of AuditLogger " + ex.Message);
            }
        }

        private static Uri GetLogServerUri()
        {
            // The cast to a nullable type makes FirstOrDefault yield null rather than a default
            // struct when no service matches; only the first URI of the match is used.
            var logServer = Configuration.Instance.GetRegisteredServiceUriInfo(Configuration.Instance.ServerFQID.ServerId)
                .Where(x => x.Type == LogServerId)
                .Cast<ServiceURIInfo?>()
                .FirstOrDefault();

            if (logServer.HasValue && logServer.HasValue)
            {
                return new Uri(logServer.Value.UriArray.First());
            }
            return null;
        }
    }
}
