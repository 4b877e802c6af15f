using System;
using System.Data.SqlClient;

namespace VideoOS.Utilities.Database
{
    public interface ISqlConnectionManager
    {
        /// <summary>The server (data source) of the connection string.</summary>
        string ServerName { get; }

        /// <summary>The database (initial catalog) of the connection string; null when none is named.</summary>
        string DatabaseName { get; }

        /// <summary>A new, not yet opened connection; commands open it when they run.</summary>
        DatabaseConnection GetSqlConnection();
    }

    /// <summary>
    /// Makes connections from the connection string a storage holds.
    /// </summary>
    public class SqlConnectionManager : ISqlConnectionManager
    {
        private readonly ISqlConnectionSecureStorage _storage;

        public SqlConnectionManager(ISqlConnectionSecureStorage storage)
        {
            _storage = storage ?? throw new ArgumentNullException(nameof(storage));
        }

        public string ServerName => Builder().DataSource;

        public string DatabaseName
        {
            get
            {
                string catalog = Builder().InitialCatalog;
                return string.IsNullOrEmpty(catalog) ? null : catalog;
            }
        }

        public DatabaseConnection GetSqlConnection() => new DatabaseConnection(_storage.RetrieveConnectionString());

        private SqlConnectionStringBuilder Builder() => new SqlConnectionStringBuilder(_storage.RetrieveConnectionString());
    }
}
