/*
 * Contract for logging an exception with extra info, or plain text, to the server log;
 * InitiateLogger sets the log name, folder and event source.
 */
using System;
using VideoOS.Reporting.Web.Plugin.Base;

namespace VideoOS.Reporting.Web.Plugin.Base
{
    public interface IServiceLogger
    {
        void LogToServerLog(Exception ex, string additionalInfo, LogType logType);

        void LogToServerLog(string logText, LogType logType);

        void InitiateLogger(string serverLogConfigName, string serverLogFolder, string eventSourceName);
    }
}
