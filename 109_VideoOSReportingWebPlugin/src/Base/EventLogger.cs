/*
 * Logger implementation that writes each log event to the Windows event log under a fixed source
 * name. It formats the event's fields into a multi-line message before writing it.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;

namespace VideoOS.Reporting.Web.Plugin.Base
{
    public class EventLogger : Logger
    {
        /// <summary>
        /// Get the Event log source name
        /// </summary>
        public string Source { get; private set; }

        /// <summary>
        /// A null or empty source throws ReportServerException rather than ArgumentException.
        /// </summary>
        public EventLogger(string sourceName)
        {
            if (string.IsNullOrEmpty(sourceName))
            {
                throw new ReportServerException("Source must not be null or empty in the Report Server 'EventLogger' constructor.");
            }

            Source = sourceName;
        }

        /// <summary>
        /// Writes a log entry to the Application Event log
        /// </summary>
        /// <param name="logEvent"></param>
        protected override void WriteLogEntry(LogEvent logEvent)
        {
            if (logEvent == null)
            {
                throw new ArgumentNullException("logEvent");
            }

            // Builds the text one labelled line at a time, for example "Message: Disk full", then
            // "Error number: 5", then "Assembly name:". The exception class and additional info
            // lines are added only when set.
            string message = "Message: " + logEvent.Message;

            message = message + Environment.NewLine + "Error number: " + logEvent.ErrorNumber.ToString(CultureInfo.InvariantCulture);

            if (logEvent.ExceptionClass != null)
            {
                message = message + Environment.NewLine + "Exception class: " + logEvent.ExceptionClass;
            }

            message = message + Environment.NewLine + "Assembly name: " + logEvent.AssemblyName;

            if (logEvent.AdditionalInfo != null)
            {
                message = message + Environment.NewLine + "Additional info: " + logEvent.AdditionalInfo;
            }

            // The stack trace is appended only for Error entries, with one frame per line.
            if (logEvent.StackTrace != null && logEvent.LogType == LogType.Error)
            {
                message = message + Environment.NewLine + "Stack trace: " + Environment.NewLine + string.Join(Environment.NewLine, logEvent.StackTrace.ToArray());
            }

            // LogType is cast to EventLogEntryType; values with no matching entry type
            // are written as Information. The event id is the error number.
            EventLogEntryType entryType = (EventLogEntryType)logEvent.LogType;
            if (!Enum.IsDefined(typeof(EventLogEntryType), entryType))
            {
                entryType = EventLogEntryType.Information;
            }
            EventLog.WriteEntry(Source, message, entryType, logEvent.ErrorNumber);
        }
    }
}
