/*
 * Formats log entries and appends each as a single time-stamped line through WriteLine. All
 * instances serialise their writes on one static lock. Exceptions are flattened by
 * UnwindStackTrace before writing. A failed write inside the lock surfaces as
 * ServiceChannelException, with the cause as its inner exception.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace VideoOS.SCH.Base
{
    /// <summary>
    /// Appends log entries to the text file &lt;logFolder&gt;/&lt;loggerConfigName&gt;.log.
    /// </summary>
    public class TextLogger
    {
        /// <summary>
        /// Static, so every logger in the process shares it; it does not coordinate with other
        /// processes.
        /// </summary>
        private static readonly object FileLock = new object();

        public string LoggerConfigName { get; private set; }
        public string LogFolder { get; private set; }

        public string FileName
        {
            // A null folder yields a bare file name, which resolves against the current directory.
            get { return Path.Combine(LogFolder ?? string.Empty, LoggerConfigName + ".log"); }
        }

        public TextLogger(string loggerConfigName, string logFolder)
        {
            LoggerConfigName = loggerConfigName;
            LogFolder = logFolder;
        }

        public void Log(int errorNumber, string logText)
        {
            Log(errorNumber, logText, LogType.Standard, null);
        }

        public void Log(int errorNumber, string logText, LogType logType, StackTrace stackTrace)
        {
            var lines = new List<string> { logType + " " + errorNumber.ToString(CultureInfo.InvariantCulture) + " " + logText };
            // Stack traces are kept only for Error, ExceptionError and Critical, which relies on
            // the enum's ascending values.
            if (stackTrace != null && logType >= LogType.Error)
            {
                lines.Add(stackTrace.ToString());
            }
            // Example: Log(12, "x") appends "<UTC time> Standard 12 x".
            WriteLine(FileName, lines);
        }

        public void Log(Exception ex, string additionalInfo, LogType logType)
        {
            var lines = new List<string> { logType + " " + additionalInfo };
            lines.AddRange(UnwindStackTrace(ex));
            WriteLine(FileName, lines);
        }

        /// <summary>
        /// The messages and stack traces of an exception and its inner exceptions, outermost first.
        /// </summary>
        public static List<string> UnwindStackTrace(Exception ex)
        {
            var result = new List<string>();
            for (Exception e = ex; e != null; e = e.InnerException)
            {
                result.Add(e.GetType().FullName + ": " + e.Message);
                if (e.StackTrace != null)
                {
                    result.Add(e.StackTrace);
                }
            }
            return result;
        }

        /// <summary>
        /// Writes one time-stamped line of the items to the file; a %format% part of the file name
        /// is replaced by the current UTC time in that format.
        /// </summary>
        public static void WriteLine(string fileName, IEnumerable<string> items)
        {
            // Example: "logs/%yyyyMMdd%.log" gets the UTC date in that format. \w+ matches only
            // letters, digits and underscores, so formats with other characters stay as written.
            // This runs before the try, so a bad format's exception is not wrapped.
            fileName = Regex.Replace(fileName, @"%(\w+)%", m => DateTime.UtcNow.ToString(m.Groups[1].Value, CultureInfo.InvariantCulture));
            // Backslashes become the platform separator, so Windows-style paths also work
            // elsewhere.
            fileName = fileName.Replace('\\', Path.DirectorySeparatorChar);
            try
            {
                lock (FileLock)
                {
                    string folder = Path.GetDirectoryName(fileName);
                    // A bare file name has no folder part, so no directory is created.
                    if (!string.IsNullOrEmpty(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }
                    // All items are joined by " | " after one timestamp; multi-line items such as
                    // stack traces keep their own line breaks.
                    File.AppendAllText(fileName, DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)
                        + " " + string.Join(" | ", items) + Environment.NewLine);
                }
            }
            catch (Exception ex)
            {
                // A failure to create the folder or to append is rethrown with the original as the
                // inner exception, and Errors left empty.
                throw new ServiceChannelException("Cannot write to log file '" + fileName + "'.", null, ex);
            }
        }
    }
}
