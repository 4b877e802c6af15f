using System;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace VideoOS.Utilities.Database
{
    /// <summary>
    /// The databases of the system, each with its own stored connection string. Several names
    /// stand for the same database.
    /// </summary>
    public enum SqlConnectionServerType
    {
        MANAGEMENT_SERVER = 0,
        MS_UCK = 1,
        MS_ADMIN = 2,
        EVENT_SERVER = 3,
        IDENTITY_PROVIDER = 4,
        INCIDENT_MANAGER = 5,
        LOG_SERVER = 6,
        Secondary = 7,

        ManagementServer = MANAGEMENT_SERVER,
        EventServer = EVENT_SERVER,
        Event = EVENT_SERVER,
        IdentityProvider = IDENTITY_PROVIDER,
        IncidentManager = INCIDENT_MANAGER,
        LogServer = LOG_SERVER,
    }

    /// <summary>
    /// Hands out a connection string.
    /// </summary>
    public interface ISqlConnectionSecureStorage
    {
        string RetrieveConnectionString();
    }

    /// <summary>
    /// Stores the connection string of one database as well.
    /// </summary>
    public interface ISqlConnectionStorageConfigurator : ISqlConnectionSecureStorage
    {
        void WriteConnectionString(SqlConnectionStringBuilder connectionString);
    }

    /// <summary>
    /// A connection string held in memory only.
    /// </summary>
    public class SqlConnectionInMemoryStorage : ISqlConnectionSecureStorage
    {
        private readonly string _connectionString;

        public SqlConnectionInMemoryStorage(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString))
                throw new ArgumentException("The connection string is empty.", nameof(connectionString));
            _connectionString = connectionString;
        }

        public string RetrieveConnectionString() => _connectionString;
    }

    /// <summary>
    /// Another storage's connection string, with the same credentials, pointed at the given server
    /// and database; a null database leaves none named (the server's default, e.g. master).
    /// </summary>
    public class SqlConnectionModifiedStorage : ISqlConnectionSecureStorage
    {
        private readonly ISqlConnectionSecureStorage _storage;
        private readonly string _serverName;
        private readonly string _databaseName;

        public SqlConnectionModifiedStorage(ISqlConnectionSecureStorage storage, string serverName, string databaseName)
        {
            _storage = storage ?? throw new ArgumentNullException(nameof(storage));
            _serverName = serverName;
            _databaseName = databaseName;
        }

        public string RetrieveConnectionString()
        {
            var builder = new SqlConnectionStringBuilder(_storage.RetrieveConnectionString());
            if (!string.IsNullOrEmpty(_serverName))
                builder.DataSource = _serverName;
            if (string.IsNullOrEmpty(_databaseName))
                builder.Remove("Initial Catalog");
            else
                builder.InitialCatalog = _databaseName;
            return builder.ConnectionString;
        }
    }

    /// <summary>
    /// The connection string of one database kept in the machine's registry
    /// (HKLM\SOFTWARE\VideoOS\Database\&lt;type&gt;, value ConnectionString), protected for the
    /// machine with ProtectedData so that only this machine can read it.
    /// </summary>
    public class SqlConnectionSecureStorage : ISqlConnectionSecureStorage
    {
        internal const string RegistryPath = @"SOFTWARE\VideoOS\Database\";
        private const string ValueName = "ConnectionString";

        public SqlConnectionSecureStorage(SqlConnectionServerType serverType)
        {
            ServerType = serverType;
        }

        public SqlConnectionServerType ServerType { get; }

        /// <summary>
        /// Throws InvalidOperationException when no connection string is stored for the database.
        /// </summary>
        public string RetrieveConnectionString()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RegistryPath + ServerType))
            {
                var stored = key?.GetValue(ValueName) as string;
                if (string.IsNullOrEmpty(stored))
                    throw new InvalidOperationException("No connection string is stored for " + ServerType + ".");
                byte[] plain = ProtectedData.Unprotect(Convert.FromBase64String(stored), null, DataProtectionScope.LocalMachine);
                return Encoding.UTF8.GetString(plain);
            }
        }

        protected void Store(SqlConnectionStringBuilder connectionString)
        {
            if (connectionString == null)
                throw new ArgumentNullException(nameof(connectionString));
            byte[] protectedValue = ProtectedData.Protect(Encoding.UTF8.GetBytes(connectionString.ConnectionString), null, DataProtectionScope.LocalMachine);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(RegistryPath + ServerType))
            {
                key.SetValue(ValueName, Convert.ToBase64String(protectedValue));
            }
        }
    }

    /// <summary>
    /// Reads and writes the stored connection string of one database.
    /// </summary>
    public class SqlConnectionStorageConfigurator : SqlConnectionSecureStorage, ISqlConnectionStorageConfigurator
    {
        public SqlConnectionStorageConfigurator(SqlConnectionServerType serverType) : base(serverType)
        {
        }

        public void WriteConnectionString(SqlConnectionStringBuilder connectionString) => Store(connectionString);
    }

    public static class SqlConnectionUtilities
    {
        /// <summary>
        /// A connection string for the server using the caller's Windows identity; with a database
        /// it names that database, else none (the server's default).
        /// </summary>
        public static SqlConnectionStringBuilder GenerateConnectionString(string serverName, string databaseName = null)
        {
            if (string.IsNullOrEmpty(serverName))
                throw new ArgumentException("The server name is empty.", nameof(serverName));
            var builder = new SqlConnectionStringBuilder
            {
                DataSource = serverName,
                IntegratedSecurity = true
            };
            if (!string.IsNullOrEmpty(databaseName))
                builder.InitialCatalog = databaseName;
            return builder;
        }
    }
}
