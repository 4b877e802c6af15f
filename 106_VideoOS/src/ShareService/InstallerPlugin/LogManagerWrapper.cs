/*
 * Routes text and exception logging to the static LogManager through the ILog interface. Every
 * text entry is prefixed with the component name given at construction.
 */
using System;
using System.Diagnostics;
using VideoOS.Installer.Logging;
using VideoOS.Server.Admin;

namespace VideoOS.ShareService.InstallerPlugin
{
    /// <summary>
    /// Implements the ILog interface for the logging done by Server.Admin.dll
    /// </summary>
    internal class LogManagerWrapper : ILog
    {
        private string _componentName;

        public LogManagerWrapper(string componentName)
        {
            _componentName = componentName;
        }

        public bool Enable { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public string FilePath => throw new NotImplementedException();

        /// <summary>
        /// Debug messages get no level of their own; they go through Write at Information level.
        /// </summary>
        public void WriteDebugLog(string log)
        {
            Write(log, TraceEventType.Information);
        }

        /// <summary>
        /// For example, component "A" and log "b" produce the entry "A: b".
        /// </summary>
        public void Write(string log, TraceEventType eventType = TraceEventType.Information)
        {
            LogManager.Write(_componentName + ": " + log, eventType);
        }

        /// <summary>
        /// Logs two entries: first the component name alone (empty when null), then the exception
        /// itself.
        /// </summary>
        internal void Write(Exception ex, TraceEventType eventType = TraceEventType.Error)
        {
            LogManager.Write(_componentName ?? "", eventType);
            LogManager.Write(ex);
        }
    }
}
