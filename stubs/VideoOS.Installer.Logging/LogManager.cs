// Stand-in for the installer framework's logging (VideoOS.Installer.Logging): every entry is appended to the
// installer log file and echoed to the console. The folder and file can be set by the host (or a test).
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using VideoOS.Installer.Interfaces.Logging;

namespace VideoOS.Installer.Logging
{
    public static class LogManager
    {
        private static readonly object Lock = new object();

        /// <summary>Folder of the installer's logs (the MSI logs sit beside the main log).</summary>
        public static string LogFolder { get; set; } = Path.Combine(Path.GetTempPath(), "VideoOSInstaller");

        /// <summary>File name of the main installer log inside <see cref="LogFolder"/>.</summary>
        public static string LogFileName { get; set; } = "installer.log";

        /// <summary>Whether entries are echoed to the console as well.</summary>
        public static bool WriteToConsole { get; set; } = true;

        /// <summary>The installer log as the <see cref="ILog"/> that plug-ins hand on.</summary>
        public static ILog InnerLog { get; } = new InstallerLog();

        public static string GetLogFilename() => Path.Combine(LogFolder, LogFileName);

        public static string GetMsiLogPath()
        {
            Directory.CreateDirectory(LogFolder);
            return LogFolder;
        }

        public static void Write(string message) => Write(message, TraceEventType.Information);

        public static void Write(string message, string details, TraceEventType eventType)
            => Write(message + Environment.NewLine + details, eventType);

        public static void Write(Exception exception) => Write(exception?.ToString(), TraceEventType.Error);

        public static void Write(Exception exception, TraceEventType eventType) => Write(exception?.ToString(), eventType);

        public static void Write(string message, TraceEventType eventType)
        {
            string line = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} {1,-11} {2}", DateTime.Now, eventType, message);
            lock (Lock)
            {
                if (WriteToConsole)
                {
                    Console.WriteLine(line);
                }
                Directory.CreateDirectory(LogFolder);
                File.AppendAllText(GetLogFilename(), line + Environment.NewLine);
            }
        }
    }
}
