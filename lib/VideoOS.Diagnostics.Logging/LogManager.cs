using System;

namespace VideoOS.Diagnostics.Logging
{
    /// <summary>
    /// Hands out named logs. Each log writes to a file; before the file is opened every parameter
    /// of the log is raised through <see cref="ModifyLogParameter"/>, so a program can move the
    /// files (for example under its data folder) by setting <see cref="LogInitializeParameterEventArgs.Value"/>.
    /// Parameters of the "File" log type: Filename and Archive (paths, "~" standing for the
    /// program's folder) and MaxSize (bytes before the file is moved to Archive); of the "Log"
    /// type: Level (Debug, Info, Warning or Error).
    /// </summary>
    public static class LogManager
    {
        /// <summary>
        /// One parameter of a log being created. Value2 holds the configured value and is not
        /// changed; Value starts equal to it and is the value the log uses.
        /// </summary>
        public class LogInitializeParameterEventArgs : EventArgs
        {
            public LogInitializeParameterEventArgs(string loggerName, string logType, string key, object value)
            {
                LoggerName = loggerName;
                LogType = logType;
                Key = key;
                Value = value;
                Value2 = value;
            }

            public string LoggerName { get; }
            public string LogType { get; }
            public string Key { get; }
            public object Value { get; set; }
            public object Value2 { get; }
        }

        public static event EventHandler<LogInitializeParameterEventArgs> ModifyLogParameter;

        public static ILog GetLogger(string name)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException(nameof(name));

            string fileName = (string)Raise(name, "File", "Filename", "~/Logs/" + name + ".log");
            string archive = (string)Raise(name, "File", "Archive", "~/Logs/" + name + ".old.log");
            long maxSize = Convert.ToInt64(Raise(name, "File", "MaxSize", 10L * 1024 * 1024));
            string level = Convert.ToString(Raise(name, "Log", "Level", "Info"));

            return new FileLog(name, ResolvePath(fileName), ResolvePath(archive), maxSize, ParseLevel(level));
        }

        private static object Raise(string name, string logType, string key, object value)
        {
            var args = new LogInitializeParameterEventArgs(name, logType, key, value);
            ModifyLogParameter?.Invoke(null, args);
            return args.Value;
        }

        /// <summary>
        /// "~" stands for the program's folder; both slash kinds are taken as separators.
        /// </summary>
        internal static string ResolvePath(string path)
        {
            if (string.IsNullOrEmpty(path))
                return path;
            if (path.StartsWith("~", StringComparison.Ordinal))
                path = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/') + "/" + path.Substring(1).TrimStart('\\', '/');
            path = path.Replace('\\', System.IO.Path.DirectorySeparatorChar).Replace('/', System.IO.Path.DirectorySeparatorChar);
            return System.IO.Path.GetFullPath(path);
        }

        internal static LogLevel ParseLevel(string level)
        {
            LogLevel result;
            return Enum.TryParse(level, true, out result) ? result : LogLevel.Info;
        }
    }

    internal enum LogLevel
    {
        Debug,
        Info,
        Warning,
        Error
    }
}
