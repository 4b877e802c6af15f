/*
 * Writes Logger entries through a named log from VideoOS.Diagnostics.Logging, and can move that
 * log's files into a given folder. While the constructor calls GetLogger it hooks
 * LogManager.ModifyLogParameter, so the handler can rewrite file and archive names to sit under
 * LogFolder, with any %format% date mask expanded. WriteLogEntry then formats each event and maps
 * its LogType to one of four log levels.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using VideoOS.Diagnostics.Logging;
using VideoOS.Reporting.Web.Plugin.Base;

namespace VideoOS.Reporting.Web.Plugin.Base
{
    public class TextLogger : Logger
    {
        /// <summary>
        /// Named log taken from LogManager; WriteLogEntry writes nothing while this is null.
        /// </summary>
        private ILog _logger;

        public string LoggerConfigName { get; private set; }

        public string LogFolder { get; private set; }

        /// <summary>
        /// Log configuration name from log4net.config.
        /// </summary>
        /// <param name="loggerConfigName"></param>
        public TextLogger(string loggerConfigName, string logFolder)
        {
            LoggerConfigName = loggerConfigName;
            LogFolder = logFolder;

            // With no folder the configured file names are used as they are, so no handler is
            // attached.
            if (string.IsNullOrEmpty(LogFolder))
            {
                _logger = LogManager.GetLogger(LoggerConfigName);
                return;
            }

            // To replace the logging folder we register an event and remove it again straight away to minimize
            // the risk of clashes with the DRARIVEL log
            LogManager.ModifyLogParameter += HandleModifyLogParameter;
            _logger = LogManager.GetLogger(LoggerConfigName);
            LogManager.ModifyLogParameter -= HandleModifyLogParameter;
        }

        /// <summary>
        /// Expands a %format% token with the current UTC time, so Server_%yyyyMMdd%.log becomes
        /// Server_ plus eight date digits plus .log. Every token is replaced using the first
        /// token's format. A token holding anything but letters, digits or underscores, such as
        /// %yyyy-MM%, does not match and stays as written.
        /// </summary>
        private static string ReplaceFileNameMask(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ReportServerException("TextLogger.ReplaceFileNameMask(): fileName parameter cannot be null or empty.");
            }

            Regex splitter;
            Match match = null;

            splitter = new Regex(@"%(?<DATE>\w+)%");
            match = splitter.Match(fileName);
            if (match.Success && match.Groups["DATE"].Success)
            {
                return splitter.Replace(fileName, DateTime.UtcNow.ToString(match.Groups["DATE"].Value));
            }

            return fileName;
        }

        /// <summary>
        /// Changes only the Filename and Archive values of File logs, placing them under LogFolder
        /// with any date mask expanded.
        /// </summary>
        private void HandleModifyLogParameter(object sender, LogManager.LogInitializeParameterEventArgs e)
        {
            if (e.LogType == "File")
            {
                if (e.Key == "Filename" || e.Key == "Archive")
                {
                    string pureFileName = (string)e.Value2;
                    // Example: ~/Logs/x.log becomes \Logs\x.log, which counts as rooted, so the
                    // leading backslash is cut and the result is LogFolder\Logs\x.log.
                    pureFileName = pureFileName.Replace("~", "").Replace("/", @"\");
                    if (Path.IsPathRooted(pureFileName))
                    {
                        // Without this trim Path.Combine would return the rooted name and drop
                        // LogFolder; a drive path such as C:\x keeps its root and still replaces
                        // LogFolder.
                        pureFileName = pureFileName.TrimStart('\\'); // remove backslash leader
                    }
                    e.Value = Path.Combine(LogFolder, ReplaceFileNameMask(pureFileName));
                }
            }
        }

        protected override void WriteLogEntry(LogEvent logEvent)
        {
            if (logEvent == null)
            {
                throw new ArgumentNullException("logEvent");
            }

            if (_logger != null)
            {
                string message = null;

                // Only Error events with ExtendedLogging get the multi-line message; every other
                // type logs the bare message.
                switch (logEvent.LogType)
                {
                    case LogType.Error:
                        if (logEvent.ExtendedLogging)
                        {
                            message = CreateExtendedLogMessage(logEvent);
                        }
                        else
                        {
                            message = logEvent.Message;
                        }
                        break;
                    case LogType.Success:
                    case LogType.Warning:
                    case LogType.Information:
                    case LogType.AuditSuccess:
                    case LogType.AuditFailure:
                    case LogType.Debug:
                        message = logEvent.Message;
                        break;
                    default:
                        message = logEvent.Message;
                        break;
                }

                // Error, Warning and Information each have their own level; Success, AuditSuccess,
                // AuditFailure, Debug and any other value fall through to LogDebug.
                if (logEvent.LogType == LogType.Error)
                {
                    _logger.LogError(message);
                }
                else if (logEvent.LogType == LogType.Warning)
                {
                    _logger.LogWarning(message);
                }
                else if (logEvent.LogType == LogType.Information)
                {
                    _logger.LogInfo(message);
                }
                else
                {
                    _logger.LogDebug(message);
                }
            }
        }

        /// <summary>
        /// The log contains a lot of things, so it can be easy to miss important information.
        /// </summary>
        private static string CreateExtendedLogMessage(LogEvent logEvent)
        {
            // Lines come in a fixed order: message, error number, exception class, assembly name,
            // additional info, stack trace. Optional lines are left out when zero or null, but
            // Assembly name always appears.
            string message = "Message: " + logEvent.Message;

            if (logEvent.ErrorNumber != 0)
            {
                message += Environment.NewLine + "Error number: " +
                    logEvent.ErrorNumber.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            if (logEvent.ExceptionClass != null)
            {
                message += Environment.NewLine + "Exception class: " + logEvent.ExceptionClass;
            }

            message += Environment.NewLine + "Assembly name: " + logEvent.AssemblyName;

            if (logEvent.AdditionalInfo != null)
            {
                message += Environment.NewLine + "Additional info: " + logEvent.AdditionalInfo;
            }

            // The stack trace entries are joined one per line under a Stack trace: header.
            if (logEvent.StackTrace != null && logEvent.LogType == LogType.Error)
            {
                message +=
                    Environment.NewLine +
                    "Stack trace: " +
                    Environment.NewLine +
                    string.Join(Environment.NewLine, logEvent.StackTrace);
            }

            return message;
        }
    }
}
