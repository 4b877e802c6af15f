// Stand-in for the recording server's media database client (a native engine that is not available here).
// It removes a storage's database the plain way: the folder <storage path>\<database id> and what it holds.
using System;
using System.IO;
using VideoOS.Common.Integration.Configuration;

namespace VideoOS.Common.Integration
{
    public interface IUninstallMediaDbManager
    {
        void Initialize();
        void Start();
        void Stop();
        void RemoveDatabase(string path, string databaseId);
    }

    public class UninstallMediaDbManagerFactory
    {
        public static UninstallMediaDbManagerFactory Instance { get; } = new UninstallMediaDbManagerFactory();

        public IUninstallMediaDbManager CreateUninstallMediaDbManager(ConfigurationDataSet configuration, Guid recorderId, RecorderDatabaseSettings database)
        {
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            return new FolderMediaDbManager();
        }

        private class FolderMediaDbManager : IUninstallMediaDbManager
        {
            private bool _started;

            public void Initialize() { }
            public void Start() { _started = true; }
            public void Stop() { _started = false; }

            public void RemoveDatabase(string path, string databaseId)
            {
                if (!_started) throw new InvalidOperationException("The media database manager is not started");
                var folder = Path.Combine(path, databaseId);
                if (!Directory.Exists(folder))
                    throw new DirectoryNotFoundException("No media database at " + folder);
                Directory.Delete(folder, true);
            }
        }
    }
}
