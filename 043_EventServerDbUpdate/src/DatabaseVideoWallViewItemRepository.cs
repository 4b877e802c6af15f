/*
 * Migrates VideoWallViewItem rows from MD5-hashed to SHA1-hashed identifiers for two kinds of
 * reference, sources and events, and then stamps the schema version. Save copies each pair
 * sequence into its own DataTable of the dbo.HashedGuidDictionary type and passes both to one
 * stored procedure in a single call. The version is written in the same transaction, and any
 * failure rolls that transaction back and rethrows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EventServerDbUpdate.SqlHelpers;
using EventServerInstallerCommon.XmlDocument;
using VideoOS.Utilities.Database;

namespace EventServerDbUpdate
{
    public class DatabaseVideoWallViewItemRepository : IRepositoryUpdater<KeyValuePair<string, string>>
    {
        private readonly ISqlExecuteHelper _sqlExecuteHelper;
        private readonly Version _version;
        /// <summary>
        /// ADO.NET treats a command timeout of 0 as no limit.
        /// </summary>
        private const int UnlimitedCommandTimeout = 0;

        public DatabaseVideoWallViewItemRepository(ISqlExecuteHelper sqlExecuteHelper, Version version)
        {
            _sqlExecuteHelper = sqlExecuteHelper;
            _version = version;
        }

        public string UpdateMessage => GetType().Name;

        public void Save(params IEnumerable<KeyValuePair<string, string>>[] ids)
        {
            // Save needs at least two sequences: the first holds source pairs and the second event
            // pairs, each keyed by MD5 guid with the SHA1 guid as value. With fewer, the indexing
            // throws. Empty sequences are not skipped, so the procedure still runs and the version
            // is still stamped.
            var sources = ids[0];
            var events = ids[1];
            using (var databaseConnection = _sqlExecuteHelper.GetSqlConnection())
            {
                using (var transaction = databaseConnection.BeginTransaction())
                {
                    try
                    {
                        // The command is created straight from the connection rather than through
                        // the helper's GetSqlCommand.
                        using (var cmd = databaseConnection.CreateCommand("[dbo].[UpdateMd5ToSha1VideoWallViewItemTable]"))
                        {
                            cmd.CommandType = CommandType.StoredProcedure;
                            cmd.CommandTimeout = UnlimitedCommandTimeout;

                            using (var sourcesTable = new DataTable())
                            using (var eventsTable = new DataTable())
                            {
                                // Both tables share one column layout because both parameters use
                                // the same table type.
                                sourcesTable.Columns.Add("md5Guid", typeof(string));
                                sourcesTable.Columns.Add("sha1Guid", typeof(string));
                                eventsTable.Columns.Add("md5Guid", typeof(string));
                                eventsTable.Columns.Add("sha1Guid", typeof(string));

                                foreach (var id in sources)
                                {
                                    sourcesTable.Rows.Add(id.Key, id.Value);
                                }

                                foreach (var id in events)
                                {
                                    eventsTable.Rows.Add(id.Key, id.Value);
                                }

                                var parameters = new[] {
                                    new DatabaseParameter("@sources", SqlDbType.Structured)
                                    {
                                        TypeName = "dbo.HashedGuidDictionary",
                                        Value = sourcesTable
                                    },
                                    new DatabaseParameter("@events", SqlDbType.Structured)
                                    {
                                        TypeName = "dbo.HashedGuidDictionary",
                                        Value = eventsTable
                                    }
                                };

                                cmd.AddParameters(parameters);
                                // A reported count of -1 counts as failure and becomes an
                                // exception, so the catch below rolls the transaction back.
                                if (cmd.ExecuteNonQuery() == -1)
                                {
                                    throw new Exception("Failed to update VideoWallViewItem");
                                }

                                _sqlExecuteHelper.SetVersion(_version, databaseConnection, transaction);
                                transaction.Commit();
                            }
                        }
                    }
                    catch (Exception)
                    {
                        transaction.Rollback();
                        throw;
                    }
                }
            }
        }
    }
}
