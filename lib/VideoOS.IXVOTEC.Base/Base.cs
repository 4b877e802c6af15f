/*
 * Collects the service layer's error and logging helpers. ServiceChannelException carries a
 * message and a list of numbered error items. IdentityUtil splits an account name into user and
 * domain. Each TextLogger turns an entry into a list of text fields and hands it, with its own
 * file path, to the shared TextLoggerBase.Current. That instance appends lines under one lock and
 * wraps any write failure in a ServiceChannelException.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace VideoOS.IXVOTEC.Base
{
    /// <summary>
    /// The member's name, through ToString, becomes the first field of every line a TextLogger
    /// writes.
    /// </summary>
    public enum LogType
    {
        Internal = 0
    }

    [Serializable]
    public class ServiceChannelException : Exception
    {
        /// <summary>
        /// A number paired with its description. It is a separate type from the ErrorItem in the
        /// business definitions, even though it has the same shape.
        /// </summary>
        [Serializable]
        public class ErrorItem
        {
            public int ErrorNumber { get; set; }
            public string ErrorDescription { get; set; }

            public ErrorItem(int errorNumber, string errorDescription)
            {
                ErrorNumber = errorNumber;
                ErrorDescription = errorDescription;
            }
        }

        /// <summary>
        /// Only the constructor sets this, and it replaces a null list with an empty one, so
        /// callers can enumerate it without a null check.
        /// </summary>
        public List<ErrorItem> Errors { get; private set; }

        /// <summary>
        /// Gives the exception an empty error list and no inner exception.
        /// </summary>
        public ServiceChannelException(string message)
            : this(message, new List<ErrorItem>(), null)
        {
        }

        public ServiceChannelException(string message, List<ErrorItem> errors, Exception innerException)
            : base(message, innerException)
        {
            Errors = errors ?? new List<ErrorItem>();
        }
    }

    public static class IdentityUtil
    {
        /// <summary>
        /// Splits "DOMAIN\user" or "user@domain" into user name and domain; a plain name has no domain.
        /// </summary>
        public static void ExtractUserNameAndDomain(string identityName, out string userName, out string userDomain)
        {
            // With no separator the whole input stays the user name and the domain is null, so
            // "operator" gives user "operator" and no domain.
            userName = identityName;
            userDomain = null;
            // For null or empty input the user name is the input itself (null or "") and the
            // domain is null.
            if (string.IsNullOrEmpty(identityName))
            {
                return;
            }
            // A backslash wins over an @, so "CORP\operator@x" gives domain "CORP" and user
            // "operator@x".
            int slash = identityName.IndexOf('\\');
            // The last @ is used, so "a@b@corp" gives user "a@b" and domain "corp".
            int at = identityName.LastIndexOf('@');
            if (slash >= 0)
            {
                userDomain = identityName.Substring(0, slash);
                userName = identityName.Substring(slash + 1);
            }
            else if (at > 0)
            {
                // This branch runs only without a backslash and with an @ that is not the first
                // character, so "@corp" stays whole as the user name.
                userName = identityName.Substring(0, at);
                userDomain = identityName.Substring(at + 1);
            }
        }
    }

    /// <summary>
    /// Appends time-stamped lines to text files.
    /// </summary>
    public class TextLoggerBase
    {
        /// <summary>
        /// Every TextLogger writes through Current, so this one lock serializes all appends within
        /// the process; it does not coordinate between processes.
        /// </summary>
        private readonly object _fileLock = new object();

        public static TextLoggerBase Current { get; } = new TextLoggerBase();

        public void WriteLine(string fileName, List<string> items)
        {
            try
            {
                lock (_fileLock)
                {
                    // A bare file name has an empty directory part, so no folder is created and
                    // the file is written relative to the current directory.
                    string folder = Path.GetDirectoryName(fileName);
                    if (!string.IsNullOrEmpty(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }
                    // The line is a UTC timestamp with milliseconds, a space, then the items
                    // joined by " | ". For example, items Internal, 42, text give "<timestamp>
                    // Internal | 42 | text".
                    File.AppendAllText(fileName, DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)
                        + " " + string.Join(" | ", items) + Environment.NewLine);
                }
            }
            catch (Exception ex)
            {
                // The null error list becomes an empty list in the constructor, and the original
                // failure, such as an IO error or a denied access, becomes the inner exception.
                throw new ServiceChannelException("Cannot write to log file '" + fileName + "'.", null, ex);
            }
        }
    }

    /// <summary>
    /// Server log: &lt;logFolder&gt;/&lt;loggerConfigName&gt;.log.
    /// </summary>
    public class TextLogger
    {
        public string FileName { get; private set; }

        public TextLogger(string loggerConfigName, string logFolder)
        {
            // A null folder makes the path relative; config name "Server" with folder "Logs" gives
            // "Logs/Server.log".
            FileName = Path.Combine(logFolder ?? string.Empty, loggerConfigName + ".log");
        }

        public void Log(Exception ex, string additionalInfo, LogType logType)
        {
            // Records the exception's full type name and message, not its stack. The ex argument
            // must not be null, because its type is read.
            TextLoggerBase.Current.WriteLine(FileName, new List<string> { logType.ToString(), additionalInfo, ex.GetType().FullName + ": " + ex.Message });
        }

        public void Log(int errorNumber, string logText, LogType logType, StackTrace stackTrace)
        {
            // The number is written with the invariant culture, so it looks the same whatever the
            // machine's locale.
            TextLoggerBase.Current.WriteLine(FileName, new List<string> { logType.ToString(), errorNumber.ToString(CultureInfo.InvariantCulture), logText });
        }
    }
}
