/*
 * Builds connection managers from install parameters, splits script text into batches at GO
 * markers and runs them. A versioned script runs all its batches and the version stored procedure
 * in one transaction, committed only after all succeed. An unversioned script runs batch by batch
 * with no transaction. The version is read and written through [Central].[Version_Get] and
 * [Central].[Version_Update]. A database-less connection to master exists only when the database
 * is not externally managed.
 */
using System;
using System.Collections.Generic;
using System.Data;

using VideoOS.Utilities.Database;

namespace EventServerDbUpdate.SqlHelpers
{
    public interface ISqlExecuteHelper
    {
        void ExecuteSQLScript(string SQL, DatabaseConnection sqlConnection);
        void ExecuteSQLScriptWithVersion(Version version, string SQL, DatabaseConnection sqlConnection);
        void ExecuteSQL(Version version, List<string> sqlStatements, DatabaseConnection sqlConnection);
        string GetDatabaseName();
        string GetDatabaseServer();
        Version GetVersion(DatabaseConnection sqlConnection);
        List<string> ParseSqlScript(string sql);
        DatabaseConnection GetSqlConnection();
        DatabaseConnection GetSqlConnectionMaster();
        DatabaseCommand GetSqlCommand(DatabaseConnection connection, string sqlCommand);
        bool DatabaseExists();
        bool ProcedureExists(string procedureName);
        void SetVersion(Version version, DatabaseConnection sqlConnection, DatabaseTransaction transaction);
    }

    public class SqlExecuteHelper : ISqlExecuteHelper
    {
        private ISqlConnectionManager _sqlConnectionManager;
        /// <summary>
        /// Built only when the database is not externally managed; otherwise it stays null, and
        /// GetSqlConnectionMaster refuses before touching it.
        /// </summary>
        private ISqlConnectionManager _sqlConnectionManagerMaster;
        private readonly bool _isExternallyManaged;

        public SqlExecuteHelper(Dictionary<string, string> installParameters)
        {
            if (installParameters == null)
            {
                throw new ArgumentNullException("installParameters");
            }
            // The flag must be set before the managers are built, because building them reads it
            // to decide whether a master manager is created. Only "true" in any letter case sets
            // it; a missing key or any other value leaves it false.
            _isExternallyManaged = installParameters.ContainsKey("IS_EXTERNALLY_MANAGED") ? installParameters["IS_EXTERNALLY_MANAGED"].Equals("true", StringComparison.OrdinalIgnoreCase) : false;
            GetSqlConnectionManagersFromArguments(installParameters);
        }

        public DatabaseConnection GetSqlConnection()
        {
            return _sqlConnectionManager.GetSqlConnection();
        }

        public DatabaseConnection GetSqlConnectionMaster()
        {
            if (_isExternallyManaged)
            {
                throw new InvalidOperationException("Access to master not allowed when database is externally managed");
            }
            return _sqlConnectionManagerMaster.GetSqlConnection();
        }

        /// <summary>
        /// The caller owns the returned command and must dispose it.
        /// </summary>
        public DatabaseCommand GetSqlCommand(DatabaseConnection connection, string sqlCommand)
        {
            DatabaseCommand sqlCmd = connection.CreateCommand();
            sqlCmd.CommandTimeout = 0;
            sqlCmd.CommandText = sqlCommand;
            return sqlCmd;
        }

        /// <summary>
        /// Needs the master connection, so it throws InvalidOperationException when the database is
        /// externally managed. A null database name is sent as DBNull, which matches no row, so the
        /// result is false.
        /// </summary>
        public bool DatabaseExists()
        {
            string sql = "use master;select 1 from master.dbo.sysdatabases where name=@name";

            using (DatabaseConnection sqlConnection = GetSqlConnectionMaster())
            {
                using (DatabaseCommand command = sqlConnection.CreateCommand(sql))
                {
                    DatabaseParameter[] parameters = { new DatabaseParameter("@name", SqlDbType.NVarChar, 128) { Value = (object)_sqlConnectionManager.DatabaseName ?? DBNull.Value } };
                    command.AddParameters(parameters);
                    using (DatabaseDataReader reader = command.ExecuteReader())
                    {
                        return reader.HasRows;
                    }
                }
            }
        }

        /// <summary>
        /// Searches sys.procedures of the configured database, not master, and returns true as soon
        /// as any row comes back.
        /// </summary>
        public bool ProcedureExists(string procedureName)
        {
            string sql = "select 1 from sys.procedures where name =@name";

            using (DatabaseConnection sqlConnection = GetSqlConnection())
            {
                using (DatabaseCommand command = sqlConnection.CreateCommand(sql))
                {
                    DatabaseParameter[] parameters = { new DatabaseParameter("@name", SqlDbType.NVarChar, 128) { Value = (object)procedureName ?? DBNull.Value } };
                    command.AddParameters(parameters);
                    using (DatabaseDataReader reader = command.ExecuteReader())
                    {
                        return reader.HasRows;
                    }
                }
            }
        }

        public string GetDatabaseName()
        {
            return _sqlConnectionManager.DatabaseName;
        }

        public string GetDatabaseServer()
        {
            return _sqlConnectionManager.ServerName;
        }

        /// <summary>
        /// Passes a null version, so no transaction is opened and the stored version stays
        /// unchanged.
        /// </summary>
        public void ExecuteSQLScript(string SQL, DatabaseConnection sqlConnection)
        {
            ExecuteSQLScriptWithVersion(null, SQL, sqlConnection);
        }

        /// <summary>
        /// Splits a script into batches at GO, which is a client-side batch separator and not valid
        /// inside a command. Each pass picks the earliest of "GO\r", "\nGO" and "\rGO", matched
        /// ignoring case. Whatever follows the last marker becomes the final batch.
        /// </summary>
        public List<string> ParseSqlScript(string sql)
        {
            string rest = sql;
            List<string> sqlList = new List<string>();

            while (!String.IsNullOrEmpty(rest))
            {
                // Select the first GO, whichever line ending surrounds it
                int pos = rest.IndexOf("GO\r", StringComparison.OrdinalIgnoreCase);
                int lineFeedPos = rest.IndexOf("\nGO", StringComparison.OrdinalIgnoreCase);
                if ((lineFeedPos < pos && lineFeedPos != -1) || pos == -1)
                {
                    pos = lineFeedPos;
                }
                int carriageReturnPos = rest.IndexOf("\rGO", StringComparison.OrdinalIgnoreCase);
                if ((carriageReturnPos < pos && carriageReturnPos != -1) || pos == -1)
                {
                    pos = carriageReturnPos;
                }

                string statement;
                if (pos != -1)
                {
                    // Drops the character before pos only when it is "\r"; with "\r\nGO" that removes
                    // the preceding "\r". Example: "A\r\nGO\r\nB" yields "A" and leaves "\nB"... then the
                    // leading "\r\n" check on the rest applies.
                    statement = rest.Substring(0, pos > 0 && rest[pos - 1] == '\r' ? pos - 1 : pos);
                    if (statement.StartsWith("\r\n", StringComparison.Ordinal))
                    {
                        statement = statement.Substring(2);
                    }
                    // Skips the three characters of the chosen marker. Example: "A\r\nGO\r\nB"
                    // picks "\nGO" at index 2 and keeps "A". It leaves "\r\nB", which the check
                    // below trims to "B", so the batches are "A" and "B".
                    rest = rest.Substring(pos + 3);
                    if (rest.Length > 2 && rest.Substring(0, 2) == "\r\n")
                    {
                        rest = rest.Substring(2);
                    }
                }
                else
                {
                    // Last part of the script
                    statement = rest;
                    rest = "";
                }

                // Comments
                int commentBegin = statement.IndexOf(@"/*", StringComparison.OrdinalIgnoreCase);
                if (commentBegin != -1)
                {
                    statement = statement.Substring(0, commentBegin) + statement.Substring(statement.IndexOf(@"*/", StringComparison.OrdinalIgnoreCase) + 2);
                    if (statement.StartsWith("\r\n", StringComparison.Ordinal))
                    {
                        statement = statement.Substring(2);
                    }
                }

                sqlList.Add(statement);
            }

            return sqlList;
        }

        public void ExecuteSQLScriptWithVersion(Version version, string sql, DatabaseConnection sqlConnection)
        {
            var statements = ParseSqlScript(sql);
            ExecuteSQL(version, statements, sqlConnection);
        }

        /// <summary>
        /// With a version, the statements and the version update share one transaction, and Commit
        /// runs only after all of them succeed, so a failure commits neither the work nor the new
        /// version. Without a version, statements run one by one with no transaction, and those run
        /// before a failure are not undone here.
        /// </summary>
        public void ExecuteSQL(Version version, List<string> sqlStatements, DatabaseConnection sqlConnection)
        {
            if (version != null)
            {
                using (DatabaseTransaction transaction = GetSqlTransaction(sqlConnection))
                {
                    ExecuteStatements(sqlStatements, sqlConnection, transaction);

                    SetVersion(version, sqlConnection, transaction);

                    transaction.Commit();
                }
            }
            else
            {
                ExecuteStatements(sqlStatements, sqlConnection, null);
            }
        }

        private static void ExecuteStatements(List<string> statements, DatabaseConnection connection, DatabaseTransaction transaction)
        {
            foreach (var stmt in statements)
            {
                using (DatabaseCommand command = CreateSqlCommand(stmt, connection, transaction))
                {
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Each batch gets CommandTimeout 0, like GetSqlCommand, and is bound to the given
        /// transaction, which is null for unversioned runs.
        /// </summary>
        private static DatabaseCommand CreateSqlCommand(string createStatement, DatabaseConnection sqlConnection, DatabaseTransaction transaction)
        {
            DatabaseCommand command = sqlConnection.CreateCommand(createStatement);
            command.Transaction = transaction;
            command.CommandType = CommandType.Text;
            command.CommandTimeout = 0;
            return command;
        }

        private static DatabaseTransaction GetSqlTransaction(DatabaseConnection connection)
        {
            return connection.BeginTransaction();
        }

        /// <summary>
        /// Runs inside the caller's transaction and sends the version as text, for example new
        /// Version(1, 3, 0) as "1.3.0", within the 30-character parameter.
        /// </summary>
        public void SetVersion(Version version, DatabaseConnection sqlConnection, DatabaseTransaction transaction)
        {
            using (DatabaseCommand command = sqlConnection.CreateCommand("[Central].[Version_Update]"))
            {
                command.Transaction = transaction;
                command.CommandType = CommandType.StoredProcedure;
                DatabaseParameter[] parameters = { new DatabaseParameter("@version", SqlDbType.VarChar, 30) {Value = version.ToString()} };

                command.AddParameters(parameters);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the first row whose Version column is not null, parsed with Version.Parse, so
        /// malformed text throws. With no rows, or only null ones, it throws instead of returning
        /// null.
        /// </summary>
        public Version GetVersion(DatabaseConnection sqlConnection)
        {
            using (DatabaseCommand command = sqlConnection.CreateCommand("[Central].[Version_Get]"))
            {
                command.CommandType = CommandType.StoredProcedure;
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        if (reader.IsDBNull(reader.GetOrdinal("Version")))
                            continue;
                        return Version.Parse(reader.GetString(reader.GetOrdinal("Version")));
                    }
                }
            }
            throw new Exception("GetVersion, Failed to read version from database");
        }

        /// <summary>
        /// A missing or empty SQL_CONNECTION_STRING_ES fails construction with ArgumentException.
        /// The master manager reuses the first manager's storage and server name.
        /// </summary>
        private void GetSqlConnectionManagersFromArguments(Dictionary<string, string> parameters)
        {
            string connectionString = parameters.ContainsKey("SQL_CONNECTION_STRING_ES") ? parameters["SQL_CONNECTION_STRING_ES"] : string.Empty;
            if (string.IsNullOrEmpty(connectionString))
            {
                throw new ArgumentException("Failed to create database. ConnectionString is invalid.");
            }
            SqlConnectionInMemoryStorage sqlConnectionInMemoryStorage = new SqlConnectionInMemoryStorage(connectionString);
            _sqlConnectionManager = new SqlConnectionManager(sqlConnectionInMemoryStorage);
            if (!_isExternallyManaged)
            {
                // Create a connection with the same credentials as connection above and clear the database name.
                SqlConnectionModifiedStorage sqlConnectionModifiedStorage = new SqlConnectionModifiedStorage(sqlConnectionInMemoryStorage, _sqlConnectionManager.ServerName, null);
                _sqlConnectionManagerMaster = new SqlConnectionManager(sqlConnectionModifiedStorage);
            }
        }
    }
}
