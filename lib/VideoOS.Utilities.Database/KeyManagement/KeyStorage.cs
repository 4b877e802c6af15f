/*
 * Stores named byte values per company. The factory always returns the database-backed
 * implementation. Each ReadKey or WriteKey gets a new connection from the connection manager and
 * first runs an idempotent CREATE TABLE. It then runs a parameterized query keyed by company and
 * key name, so the table appears on first use and keys of different companies never mix.
 */
using System;
using System.Data;
using VideoOS.Diagnostics.Logging;
using VideoOS.Utilities.Database;

namespace VideoOS.Utilities.KeyManagement
{
    /// <summary>
    /// Named keys (byte values) kept for one company's installation.
    /// </summary>
    public interface IKeyStorage
    {
        /// <summary>The stored value, or null.</summary>
        byte[] ReadKey(string keyName);

        /// <summary>
        /// Writing a name that already has a value replaces that value.
        /// </summary>
        void WriteKey(string keyName, byte[] value);
    }

    public static class KeyStorageFactory
    {
        public static IKeyStorage CreateKeyStorage(string companyName, ISqlConnectionManager sqlConnectionManager, ILog log)
        {
            return new DatabaseKeyStorage(companyName, sqlConnectionManager, log);
        }
    }

    /// <summary>
    /// Keeps the keys in the database, table [dbo].[KeyStorage] (created when missing), one row per
    /// company and key name.
    /// </summary>
    internal sealed class DatabaseKeyStorage : IKeyStorage
    {
        /// <summary>
        /// Guarded by OBJECT_ID, so running it on every call is harmless. The (Company, Name)
        /// primary key allows one row per company and key name.
        /// </summary>
        private const string CreateTable =
            "IF OBJECT_ID(N'[dbo].[KeyStorage]', N'U') IS NULL " +
            "CREATE TABLE [dbo].[KeyStorage] ([Company] NVARCHAR(128) NOT NULL, [Name] NVARCHAR(128) NOT NULL, [Value] VARBINARY(MAX) NOT NULL, " +
            "CONSTRAINT [PK_KeyStorage] PRIMARY KEY ([Company], [Name]))";

        private readonly string _companyName;
        private readonly ISqlConnectionManager _sqlConnectionManager;
        private readonly ILog _log;

        public DatabaseKeyStorage(string companyName, ISqlConnectionManager sqlConnectionManager, ILog log)
        {
            // An empty company name is rejected as well, with the same ArgumentNullException as
            // null.
            if (string.IsNullOrEmpty(companyName))
                throw new ArgumentNullException(nameof(companyName));
            _companyName = companyName;
            _sqlConnectionManager = sqlConnectionManager ?? throw new ArgumentNullException(nameof(sqlConnectionManager));
            _log = log;
        }

        public byte[] ReadKey(string keyName)
        {
            using (var connection = _sqlConnectionManager.GetSqlConnection())
            {
                // The table is ensured before reading, so reading from a fresh database returns
                // null instead of failing on a missing table.
                Execute(connection, CreateTable);
                using (var command = connection.CreateCommand("SELECT [Value] FROM [dbo].[KeyStorage] WHERE [Company] = @company AND [Name] = @name"))
                {
                    AddKeyParameters(command, keyName);
                    // When the query yields no byte[] value, `as` gives null, which callers take
                    // as "not stored".
                    return command.ExecuteScalar() as byte[];
                }
            }
        }

        public void WriteKey(string keyName, byte[] value)
        {
            using (var connection = _sqlConnectionManager.GetSqlConnection())
            {
                Execute(connection, CreateTable);
                // The UPDATE changes the existing row; when no row matched, @@ROWCOUNT is 0 and
                // the INSERT adds the row, all in one batch.
                using (var command = connection.CreateCommand(
                    "UPDATE [dbo].[KeyStorage] SET [Value] = @value WHERE [Company] = @company AND [Name] = @name; " +
                    "IF @@ROWCOUNT = 0 INSERT INTO [dbo].[KeyStorage] ([Company], [Name], [Value]) VALUES (@company, @name, @value)"))
                {
                    AddKeyParameters(command, keyName);
                    // A size of -1 maps to VARBINARY(MAX), which matches the Value column.
                    command.AddParameter(new DatabaseParameter("@value", SqlDbType.VarBinary, -1) { Value = value });
                    command.ExecuteNonQuery();
                }
            }
            // Reached only after the command succeeds; a failing write throws before anything is
            // logged.
            _log?.LogInfo("Key {0} stored for {1}.", keyName, _companyName);
        }

        private void AddKeyParameters(DatabaseCommand command, string keyName)
        {
            // A size of 128 matches the NVARCHAR(128) key columns.
            command.AddParameter(new DatabaseParameter("@company", SqlDbType.NVarChar, 128) { Value = _companyName });
            command.AddParameter(new DatabaseParameter("@name", SqlDbType.NVarChar, 128) { Value = keyName });
        }

        private static void Execute(DatabaseConnection connection, string sql)
        {
            using (var command = connection.CreateCommand(sql))
                command.ExecuteNonQuery();
        }
    }
}
