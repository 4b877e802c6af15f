/*
 * Puts System.IO.FileSystemWatcher behind IFileSystemWatcher so code can be given another watcher.
 * The wrapper owns one watcher created along with it, and forwards each property, both events and
 * Dispose to that watcher unchanged.
 */
using System;
using System.IO;

namespace VideoOS.Common.EnvironmentServices
{
    /// <summary>A file system watcher behind an interface, so callers can be handed another one.</summary>
    public interface IFileSystemWatcher : IDisposable
    {
        string Path { get; set; }
        string Filter { get; set; }
        bool EnableRaisingEvents { get; set; }
        event FileSystemEventHandler Changed;
        event ErrorEventHandler Error;
    }

    public class FileSystemWatcherWrapper : IFileSystemWatcher
    {
        private readonly FileSystemWatcher _watcher = new FileSystemWatcher();

        public string Path { get => _watcher.Path; set => _watcher.Path = value; }
        public string Filter { get => _watcher.Filter; set => _watcher.Filter = value; }
        public bool EnableRaisingEvents { get => _watcher.EnableRaisingEvents; set => _watcher.EnableRaisingEvents = value; }
        /// <summary>
        /// Handlers are attached straight to the inner watcher, so the inner FileSystemWatcher, not
        /// the wrapper, is the sender they receive.
        /// </summary>
        public event FileSystemEventHandler Changed { add => _watcher.Changed += value; remove => _watcher.Changed -= value; }
        public event ErrorEventHandler Error { add => _watcher.Error += value; remove => _watcher.Error -= value; }
        public void Dispose() => _watcher.Dispose();
    }
}
