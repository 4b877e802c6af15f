/*
 * Renames rows in Central.Items by replacing each old ID with a new one and refreshing
 * LastChanged, then stamps the database version, all within one transaction. Each pair in the
 * first enumerable of ids maps an old GUID string (the key) to a new one (the value). One UPDATE
 * command is reused for every pair, and only its parameter values change.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using EventServerDbUpdate.SqlHelpers;
using EventServerInstallerCommon.ExtensionMethod;
using EventServerInstallerCommon.XmlDocument;
using VideoOS.Utilities.Database;
using VideoOS.Utilities.Validation;

namespace EventServerDbUpdate
{
    /// <summary>
    /// DatabaseItemRepository
    /// </summary>
    public class DatabaseItemRepository : IRepositoryUpdater<KeyValuePair<string, string>>
    {
        private readonly ISqlExecuteHelper _sqlExecuteHelper;
        private readonly Version _version;

        private const int UnlimitedCommandTimeout = 0; // Indefinite

        /// <inheritdoc />
        public string UpdateMessage => GetType().Name;

        /// <summary>
        /// Items Repository constructor
        /// </summary>
        /// <param name="sqlExecuteHelper">ISqlExecuteHelper</param>
        /// <param name="version">Version</param>
        public DatabaseItemRepository(ISqlExecuteHelper sqlExecuteHelper, Version version)
        {
            _sqlExecuteHelper = sqlExecuteHelper;
            _version = version;
        }

        /// <inheritdoc />
        public void Save(params IEnumerable<KeyValuePair<string, string>>[] ids)
        {
            using (var databaseConnection = _sqlExecuteHelper.GetSqlConnection())
            {
                using (var databaseTransaction = databaseConnection.BeginTransaction())
                {
                    try
                    {
                        const string EXECUTE_Update_ITEM =
                            "UPDATE [Central].[Items] SET [ID] = @NewId, [LastChanged] = GETUTCDATE() WHERE [ID] = @OldId";
                        using (var updateCommand =
                               databaseConnection.CreateCommand(EXECUTE_Update_ITEM))
                        {
                            updateCommand.CommandType = CommandType.Text;
                            updateCommand.CommandTimeout = UnlimitedCommandTimeout;
                            var parameters = new[]
                            {
                                new DatabaseParameter("@OldId", SqlDbType.UniqueIdentifier),
                                new DatabaseParameter("@NewId", SqlDbType.UniqueIdentifier)
                            };
                            // Parameters are attached once, and the loop only changes their
                            // values, so the same two objects serve every pair.
                            updateCommand.AddParameters(parameters);
                            // Only ids[0] is read, and other enumerables in the array are ignored.
                            // Pairs run in order, so with A→B followed by B→C the row that started
                            // as A ends as C.
                            foreach (var idPair in ids[0])
                            {
                                // Guid.Parse throws on a malformed key or value, which rolls back
                                // every pair already updated.
                                parameters[0].Value = Guid.Parse(idPair.Key);
                                parameters[1].Value = Guid.Parse(idPair.Value);
                                // Only a count of -1 throws, so a count of 0 passes and the loop
                                // moves on.
                                if (updateCommand.ExecuteNonQuery() == -1)
                                    throw new Exception("Failed to update Item with ID " + idPair.Key);
                            }
                            // The version is stamped after all pairs and in the same transaction,
                            // so it commits only with the renamed IDs.
                            _sqlExecuteHelper.SetVersion(_version, databaseConnection, databaseTransaction);
                            databaseTransaction.Commit();
                        }
                    }
                    catch (Exception)
                    {
                        // Rollback followed by a bare throw keeps the original exception for the
                        // caller.
                        databaseTransaction.Rollback();
                        throw;
                    }
                }
            }
        }
    }
}
