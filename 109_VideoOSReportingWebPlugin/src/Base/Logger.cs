using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Linq;

namespace VideoOS.Reporting.Web.Plugin.Base
{
    /// <summary>
    /// Builds LogEvent records from messages or exceptions and hands them to a subclass to write.
    /// </summary>
    public abstract class Logger
    {
        /// <summary>
        /// Log will call WriteLogEntry with a LogEvent 
        /// </summary>
        /// <param name="logEvent">Log event.</param>
        protected abstract void WriteLogEntry(LogEvent logEvent);

        /// <summary>
        /// Log a message 
        /// </summary>
        /// <param name="errorNumber">Error number</param>
        /// <param name="logText">The message text</param>
        /// <param name="logType">Log type</param>
        /// <param name="stackTrace">Stack trace</param>
        public virtual void Log(int errorNumber, string logText, LogType logType, StackTrace stackTrace)
        {
            LogEvent logEvent = new LogEvent()
            {
                ExtendedLogging = false,
                ErrorNumber = errorNumber,
                Message = logText,
                StackTrace = Logger.UnwindStackTrace(stackTrace),
                ExceptionClass = null,
                AssemblyName = Assembly.GetCallingAssembly().GetName().Name,
                LogType = logType,
                AdditionalInfo = null
            };

            this.WriteLogEntry(logEvent);
        }

        /// <summary>
        /// Log a message
        /// </summary>
        /// <param name="errorNumber">Error number</param>
        /// <param name="logText">The message text</param>
        /// <param name="logType">Log type</param>
        public virtual void Log(int errorNumber, string logText, LogType logType)
        {
            // Logs without a stack trace.
            this.Log(errorNumber, logText, logType, null);
        }

        /// <summary>
        /// Log an exception 
        /// </summary>
        /// <param name="ex">The exception</param>
        /// <param name="additionalInfo">Additional information about the exception.</param>
        /// <param name="logType">Log type</param>
        public virtual void Log(Exception ex, string additionalInfo, LogType logType)
        {
            if (ex == null)
            {
                throw new ArgumentNullException("ex");
            }

            LogEvent logEvent = new LogEvent();

            // Report server exceptions use their first error number; other exceptions keep error
            // number 0 and are marked for extended logging.
            ReportServerException reportServerException = ex as ReportServerException;

            if (reportServerException == null)
            {
                logEvent.ExtendedLogging = true;
                logEvent.Message = "[Exception] " + ex.Message;
            }
            else
            {
                logEvent.ExtendedLogging = false;

                if (reportServerException.Errors.Count > 0)
                {
                    logEvent.ErrorNumber = reportServerException.Errors[0].ErrorNumber;
                }

                logEvent.Message = "[ReportServerException] " + reportServerException.Message;
            }

            logEvent.StackTrace = Logger.UnwindStackTrace(ex);
            logEvent.ExceptionClass = ex.GetType().FullName;
            logEvent.AssemblyName = Assembly.GetCallingAssembly().GetName().Name;
            logEvent.LogType = logType;
            logEvent.AdditionalInfo = additionalInfo;

            WriteLogEntry(logEvent);

            // Marked only after WriteLogEntry returns, so an entry that failed to write is not
            // flagged as logged.
            if (reportServerException != null)
            {
                reportServerException.Logged = true;
            }
        }

        /// <summary>
        /// Gets the StackTrace object from the current context.
        /// </summary>
        /// <param name="stackTrace"> the Stack trace.</param>
        /// <returns>Returns the string array of the stack trace.</returns>
        public static string[] UnwindStackTrace(StackTrace stackTrace)
        {
            if (stackTrace == null)
            {
                return null;
            }

            // Splits the trace text into one entry per line, dropping blank lines.
            List<string> stackTraceList = new List<string>();

            string[] localStackTrace = stackTrace.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            stackTraceList.AddRange(localStackTrace);

            return stackTraceList.ToArray();
        }

        /// <summary>
        /// This function returns a string containing the contents of the stack trace in the exception.
        /// If there are child exceptions contained within the passed exception, these will be enumerated as well.
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <returns>The unwound stack trace information, null, depending on whether information exists.</returns>
        public static string[] UnwindStackTrace(Exception ex)
        {
            List<string> stackTraceList = new List<string>();

            if (ex == null)
            {
                return null;
            }

            // adding the exception details.
            stackTraceList.Add("[" + ex.GetType().FullName + "]: " + ex.Message);

            // if the stacktrace is empty then adding null into the list otherwise adding the complete stack trace list
            // into the return list.
            if (ex.StackTrace == null)
            {
                // Placeholder for exceptions that were never thrown and so have no stack trace.
                stackTraceList.Add("{null StackTrace}");
            }
            else
            {
                stackTraceList.AddRange(ex.StackTrace.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
            }

            // check if there is any inner exception; if there is, unwind this exception's stack trace too.
            if (ex.InnerException != null)
            {
                stackTraceList.Add("Inner: ");
                stackTraceList.AddRange(UnwindStackTrace(ex.InnerException));
            }

            return stackTraceList.ToArray();
        }

        protected class LogEvent
        {
            /// <summary>
            /// Gets or sets the error number of the log event.
            /// </summary>
            public int ErrorNumber { get; set; }

            /// <summary>
            /// Gets or sets the message of the log event.
            /// </summary>
            public string Message { get; set; }

            /// <summary>
            /// Gets or sets the additional info about the log event.
            /// </summary>
            public string AdditionalInfo { get; set; }

            /// <summary>
            /// Gets or sets the extended logging details atr  type of the log event.
            /// </summary>
            public bool ExtendedLogging { get; set; }

            /// <summary>
            /// Gets or sets the exception class of the log event.
            /// </summary>
            public string ExceptionClass { get; set; }

            /// <summary>
            /// Gets or sets the assembly name of the log event.
            /// </summary>
            public string AssemblyName { get; set; }

            /// <summary>
            /// Gets or sets the log type.
            /// </summary>
            public LogType LogType { get; set; }

            /// <summary>
            /// Gets or sets the stack trace details of the log event.
            /// </summary>
            public string[] StackTrace { get; set; }
        }
    }
}
