/*
 * Sends two sets of string pairs, loaded into md5Guid and sha1Guid columns, together with a kind
 * string to the UpdateMd5ToSha1DrarivelObjectTable stored procedure as table-valued parameters. It
 * then stamps the version, and both steps run in one transaction. The class only writes and has no
 * Get. Any exception, including a -1 result from the procedure call, rolls everything back and is
 * rethrown.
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
    /// DatabaseDrarivelObjectDataRepository
    /// </summary>
    public sealed class DatabaseDrarivelObjectDataRepository : IRepositoryUpdater<KeyValuePair<string, string>>
    {
        private readonly ISqlExecuteHelper _sqlExecuteHelper;
        private readonly Version _version;
        private readonly string _kind;

        private const int UnlimitedCommandTimeout = 0; // Indefinite

        /// <inheritdoc />
        public string UpdateMessage => GetType().Name;

        /// <summary>
        /// DatabaseDrarivelObjectDataRepository constructor
        /// </summary>
        /// <param name="sqlExecuteHelper">ISqlExecuteHelper</param>
        /// <param name="version">Version</param>
        /// <param name="kind">Kind</param>
        public DatabaseDrarivelObjectDataRepository(ISqlExecuteHelper sqlExecuteHelper, Version version, string kind)
        {
            _sqlExecuteHelper = sqlExecuteHelper;
            _version = version;
            _kind = kind;
        }

        /// <inheritdoc />
        public void Save(IEnumerable<KeyValuePair<string, string>>[] ids)
        {
            // ids must hold at least one enumerable. An empty array throws here, before any
            // connection is opened.
            var sourceGuids = ids[0];
            var subKindGuids = ids[0];
            using (var databaseConnection = _sqlExecuteHelper.GetSqlConnection())
            {
                using (var databaseTransaction = databaseConnection.BeginTransaction())
                {
                    try
                    {
                        using (var dtSource = new DataTable())
                        {
                            using (var dtSubKind = new DataTable())
                            {
                                // Column names and order must match the dbo.HashedGuidDictionary
                                // table type that both structured parameters declare, with the key
                                // column first and the value column second.
                                dtSource.Columns.Add("md5Guid", typeof(string));
                                dtSource.Columns.Add("sha1Guid", typeof(string));
                                dtSubKind.Columns.Add("md5Guid", typeof(string));
                                dtSubKind.Columns.Add("sha1Guid", typeof(string));
                                foreach (KeyValuePair<string, string> sourceGuid in sourceGuids)
                                {
                                    // For example, the pair ("a", "b") becomes the row md5Guid
                                    // "a", sha1Guid "b". Values are not checked to be GUIDs here.
                                    dtSource.Rows.Add(sourceGuid.Key, sourceGuid.Value);
                                }

                                foreach (KeyValuePair<string, string> subKindGuid in subKindGuids)
                                {
                                    dtSubKind.Rows.Add(subKindGuid.Key, subKindGuid.Value);
                                }
                                // A single call sends every row of both tables at once, rather
                                // than one statement per pair.
                                using (var updateCommand = databaseConnection.CreateCommand("[dbo].[UpdateMd5ToSha1DrarivelObjectTable]"))
                                {
                                    updateCommand.CommandType = CommandType.StoredProcedure;
                                    updateCommand.CommandTimeout = UnlimitedCommandTimeout;
                                    var parameters = new[]
                                    {
                                        new DatabaseParameter("@sources", SqlDbType.Structured)
                                        {
                                            // TypeName names the server-side table type that the
                                            // DataTable is sent as.
                                            TypeName = "dbo.HashedGuidDictionary",
                                            Value = dtSource
                                        },
                                        new DatabaseParameter("@subKinds", SqlDbType.Structured)
                                        {
                                            TypeName = "dbo.HashedGuidDictionary",
                                            Value = dtSubKind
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
                                        throw new Exception("Failed to update DRARIVELObject");

                                    // The version and the data commit together, and if SetVersion
                                    // throws, the catch rolls back the update too.
                                    _sqlExecuteHelper.SetVersion(_version, databaseConnection, databaseTransaction);
                                    databaseTransaction.Commit();
                                }
                            }
                        }
                    }
                    catch
                    {
                        // The bare catch covers every exception, and after the rollback the
                        // original one is rethrown.
                        databaseTransaction.Rollback();
                        throw;
                    }
                }
            }
        }
    }
}
