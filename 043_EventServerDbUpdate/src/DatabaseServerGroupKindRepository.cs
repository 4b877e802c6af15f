/*
 * Sends sets of source and group string pairs, together with a kind string, to the
 * UpdateServerGroupKindGuids stored procedure as two table-valued parameters, then stamps the
 * version, all in one transaction. Save needs ids to hold at least two enumerables: the first
 * fills the @sourceGuids table and the second fills the @groupGuids table. Each pair becomes a row
 * with its key in md5Guid and its value in sha1Guid. Any exception, including a -1 result, rolls
 * the transaction back and is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EventServerDbUpdate.SqlHelpers;
using EventServerInstallerCommon.XmlDocument;
using VideoOS.Utilities.Database;

namespace EventServerDbUpdate
{
    /// <summary>
    /// DatabaseServerGroupKindRepository
    /// </summary>
    public class DatabaseServerGroupKindRepository : IRepositoryUpdater<KeyValuePair<string, string>>
    {
        private readonly ISqlExecuteHelper _sqlExecuteHelper;
        private readonly Version _version;
        private readonly string _kind;

        private const int UnlimitedCommandTimeout = 0; // Indefinite

        /// <inheritdoc />
        public string UpdateMessage => GetType().Name;

        /// <summary>
        /// DatabaseServerGroupKindRepository constructor
        /// </summary>
        /// <param name="sqlExecuteHelper">ISqlExecuteHelper</param>
        /// <param name="version">Version</param>
        /// <param name="kind">Kind</param>
        public DatabaseServerGroupKindRepository(ISqlExecuteHelper sqlExecuteHelper, Version version, string kind)
        {
            _sqlExecuteHelper = sqlExecuteHelper;
            _version = version;
            _kind = kind;
        }

        /// <inheritdoc />
        public void Save(params IEnumerable<KeyValuePair<string, string>>[] ids)
        {
            // Both indexes are read before connecting, so an array with fewer than two entries
            // throws IndexOutOfRangeException before anything is opened.
            var sourceGuids = ids[0];
            var groupGuids = ids[1];
            using (var databaseConnection = _sqlExecuteHelper.GetSqlConnection())
            {
                using (var databaseTransaction = databaseConnection.BeginTransaction())
                {
                    try
                    {
                        // The command is created first, but its parameters are attached only after
                        // both tables are complete.
                        using (var updateCommand = databaseConnection.CreateCommand("[dbo].[UpdateServerGroupKindGuids]"))
                        {
                            updateCommand.CommandType = CommandType.StoredProcedure;
                            updateCommand.CommandTimeout = UnlimitedCommandTimeout;

                            using (var dtSource = new DataTable())
                            {
                                using (var dtGroup = new DataTable())
                                {
                                    // Column names and order must match the
                                    // dbo.HashedGuidDictionary table type, with the key column
                                    // first and the value column second.
                                    dtSource.Columns.Add("md5Guid", typeof(string));
                                    dtSource.Columns.Add("sha1Guid", typeof(string));
                                    dtGroup.Columns.Add("md5Guid", typeof(string));
                                    dtGroup.Columns.Add("sha1Guid", typeof(string));
                                    foreach (KeyValuePair<string, string> sourceGuid in sourceGuids)
                                    {
                                        // For example, the pair ("a", "b") becomes the row md5Guid
                                        // "a", sha1Guid "b". Values are not checked to be GUIDs
                                        // here.
                                        dtSource.Rows.Add(sourceGuid.Key, sourceGuid.Value);
                                    }

                                    foreach (KeyValuePair<string, string> groupGuid in groupGuids)
                                    {
                                        dtGroup.Rows.Add(groupGuid.Key, groupGuid.Value);
                                    }

                                    var parameters = new[]
                                    {
                                        new DatabaseParameter("@sourceGuids", SqlDbType.Structured)
                                        {
                                            // TypeName names the server-side table type that each
                                            // DataTable is sent as.
                                            TypeName = "dbo.HashedGuidDictionary",
                                            Value = dtSource
                                        },
                                        new DatabaseParameter("@groupGuids", SqlDbType.Structured)
                                        {
                                            TypeName = "dbo.HashedGuidDictionary",
                                            Value = dtGroup
                                        },
                                        new DatabaseParameter("@kind", SqlDbType.VarChar)
                                        {
                                            Value = _kind
                                        }
                                    };
                                    updateCommand.AddParameters(parameters);
                                    // Only a returned count of -1 is treated as failure. Any other
                                    // count, 0 included, goes on to the version stamp.
                                    if (updateCommand.ExecuteNonQuery() == -1)
                                        throw new Exception("Failed to update ServerGroupKind");

                                    // The version and the data commit together, and if SetVersion
                                    // throws, the catch rolls back the update too.
                                    _sqlExecuteHelper.SetVersion(_version, databaseConnection, databaseTransaction);
                                    databaseTransaction.Commit();
                                }
                            }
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
