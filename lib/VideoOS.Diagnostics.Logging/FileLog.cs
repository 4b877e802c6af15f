using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace VideoOS.Diagnostics.Logging
{
    /// <summary>
    /// A log that appends one line per entry to a file: UTC time, process id, level, text.
    /// When the file passes its maximum size it is moved to the archive path (replacing the
    /// older archive). Where the file cannot be written the line goes to the error console.
    /// Logs of the same file share one lock, so lines of several threads never mix.
    /// </summary>
    internal sealed class FileLog : ILog
    {
        private static readonly Dictionary<string, object> FileLocks = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        private readonly string _name;
        private readonly string _fileName;
        private readonly string _archive;
        private readonly long _maxSize;
        private readonly LogLevel _level;
        private readonly object _lock;

        public FileLog(string name, string fileName, string archive, long maxSize, LogLevel level)
        {
            _name = name;
            _fileName = fileName;
            _archive = archive;
            _maxSize = maxSize;
            _level = level;
            lock (FileLocks)
            {
                if (!FileLocks.TryGetValue(fileName, out _lock))
                {
                    _lock = new object();
                    FileLocks.Add(fileName, _lock);
                }
            }
        }

        public bool IsDebugEnabled => _level <= LogLevel.Debug;
        public bool IsInfoEnabled => _level <= LogLevel.Info;
        public bool IsWarningEnabled => _level <= LogLevel.Warning;
        public bool IsErrorEnabled => true;

        /// <summary>
        /// Lines are written when logged, so there is nothing to flush.
        /// </summary>
        public void Flush()
        {
        }

        public void LogDebug(string entry) => Write(LogLevel.Debug, entry);
        public void LogDebug(string entryFormat, params object[] args) => Write(LogLevel.Debug, Format(entryFormat, args));
        public void LogInfo(string entry) => Write(LogLevel.Info, entry);
        public void LogInfo(string entryFormat, params object[] args) => Write(LogLevel.Info, Format(entryFormat, args));
        public void LogWarning(string entry) => Write(LogLevel.Warning, entry);
        public void LogWarning(string entryFormat, params object[] args) => Write(LogLevel.Warning, Format(entryFormat, args));
        public void LogError(string entry) => Write(LogLevel.Error, entry);
        public void LogError(string entryFormat, params object[] args) => Write(LogLevel.Error, Format(entryFormat, args));

        private static string Format(string entryFormat, object[] args)
        {
            return args == null || args.Length == 0 ? entryFormat : string.Format(CultureInfo.InvariantCulture, entryFormat, args);
        }

        private void Write(LogLevel level, string entry)
        {
            if (level < _level)
                return;

            string line = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff}Z [{1,6}] {2,-7} {3}: {4}",
                DateTime.UtcNow, Process.GetCurrentProcess().Id, level.ToString().ToUpperInvariant(), _name, entry);
            lock (_lock)
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(_fileName));
                    Archive();
                    File.AppendAllText(_fileName, line + Environment.NewLine);
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is NotSupportedException)
                {
                    Console.Error.WriteLine(line);
                }
            }
        }

        private void Archive()
        {
            if (_maxSize <= 0 || string.IsNullOrEmpty(_archive))
                return;
            var file = new FileInfo(_fileName);
            if (!file.Exists || file.Length < _maxSize)
                return;
            Directory.CreateDirectory(Path.GetDirectoryName(_archive));
            if (File.Exists(_archive))
                File.Delete(_archive);
            File.Move(_fileName, _archive);
        }
    }
}
