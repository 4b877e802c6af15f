// The server administration library's log (VideoOS.Server.Admin): the log the configuration tasks and IIS helpers
// write their debug lines to, and the component that appends them to a log file.
using System;
using System.Globalization;
using System.IO;

namespace VideoOS.Server.Admin
{
    public interface ILog
    {
        bool Enable { get; set; }

        string FilePath { get; }

        void WriteDebugLog(string log);
    }

    /// <summary>Appends each line, time-stamped, to the log file (its folder is created when missing).</summary>
    public class LogComponent : ILog
    {
        private static readonly object FileLock = new object();

        public LogComponent(string filePath)
        {
            FilePath = filePath;
        }

        public bool Enable { get; set; } = true;

        public string FilePath { get; }

        public void WriteDebugLog(string log)
        {
            if (!Enable || string.IsNullOrEmpty(FilePath))
            {
                return;
            }
            lock (FileLock)
            {
                string folder = Path.GetDirectoryName(FilePath);
                if (!string.IsNullOrEmpty(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                File.AppendAllText(FilePath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + " " + log + Environment.NewLine);
            }
        }
    }
}
