/*
 * Lazily creates one shared logger whose log name, folder and event source come from
 * ConfigSettings, then routes entries. Exceptions go first to the Windows event log, unless they
 * are a ReportServerException, and then to a text log; plain text goes only to the text log. Each
 * call builds a new EventLogger or TextLogger from the three names InitiateLogger stores, so
 * InitiateLogger must run before any logging, which Instance does.
 */
using System;
using VideoOS.Reporting.Web.Plugin.Base;
using VideoOS.Reporting.Web.Plugin.Settings;

namespace VideoOS.Reporting.Web.Plugin.Base
{
    public sealed class ServiceLogger : IServiceLogger
    {
        #region Singleton

        private static IServiceLogger _logger;

        public static IServiceLogger Instance
        {
            get
            {
                if (_logger == null)
                {
                    IServiceLogger logger = new ServiceLogger();
                    // InitiateLogger runs before the assignment below, so _logger is only ever set
                    // to a configured logger.
                    logger.InitiateLogger("ReportServerLog", ConfigSettings.ServerLogFolder, ConfigSettings.WinEventLogSourceName);

                    _logger = logger;
                }
                return _logger;
            }
        }

        #endregion

        private string ServerLogConfigName { get; set; }

        private string ServerLogFolder { get; set; }

        private string EventSourceName { get; set; }

        void IServiceLogger.InitiateLogger(string serverLogConfigName, string serverLogFolder, string eventSourceName)
        {
            ServerLogConfigName = serverLogConfigName;
            ServerLogFolder = serverLogFolder;
            EventSourceName = eventSourceName;
        }

        #region IServiceLogger

        void IServiceLogger.LogToServerLog(Exception ex, string additionalInfo, LogType logType)
        {
            // The event log gets the entry as Error whatever logType says, and a failure there is
            // swallowed so the text log below still receives the entry.
            if (!(ex is ReportServerException))
            {
                try
                {
                    new EventLogger(EventSourceName).Log(ex, additionalInfo, LogType.Error);
                }
                catch (Exception)
                {
                    // The event log might be unavailable for various reasons. As a backup log method
                    // we want to go on and log the event to the server log.
                }
            }

            new TextLogger(ServerLogConfigName, ServerLogFolder).Log(ex, additionalInfo, logType);
        }

        void IServiceLogger.LogToServerLog(string logText, LogType logType)
        {
            // Passes 0 as the error number; CreateExtendedLogMessage leaves out the Error number
            // line when it is 0.
            new TextLogger(ServerLogConfigName, ServerLogFolder).Log(0, logText, logType);
        }
        #endregion
    }
}
