using System;
using System.IO;
using VideoOS.Utilities.Database;

namespace VideoOS.Vms.BackupRestore
{
    /// <summary>
    /// Reads facts about the management server's (corporate) database.
    /// </summary>
    public class CorporateSqlData
    {
        private readonly ISqlConnectionManager _connectionManager;

        public CorporateSqlData(ISqlConnectionManager connectionManager)
        {
            _connectionManager = connectionManager ?? throw new ArgumentNullException(nameof(connectionManager));
        }

        /// <summary>
        /// The folder holding the current database's data file, as SQL Server names it.
        /// </summary>
        public string QueryCurrentDbFolder()
        {
            using (DatabaseConnection connection = _connectionManager.GetSqlConnection())
            using (DatabaseCommand command = connection.CreateCommand("SELECT TOP 1 physical_name FROM sys.database_files WHERE type = 0"))
            {
                var fileName = command.ExecuteScalar() as string;
                if (string.IsNullOrEmpty(fileName))
                    throw new InvalidOperationException("SQL Server named no data file for the database.");
                return Path.GetDirectoryName(fileName);
            }
        }
    }
}
