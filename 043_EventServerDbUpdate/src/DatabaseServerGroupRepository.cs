/*
 * Replaces MD5-hashed identifiers with their SHA1 counterparts in the ServerGroup table and then
 * stamps the schema version. Save takes the first sequence of pairs, with the key as the MD5 guid
 * and the value as the SHA1 guid. It loads them into a DataTable and hands the whole set to one
 * stored procedure as a table-valued parameter. The version write shares the transaction, which is
 * committed only when every step succeeded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EventServerDbUpdate.SqlHelpers;
using EventServerInstallerCommon.XmlDocument;
using VideoOS.Utilities.Database;
using VideoOS.Utilities.Validation;

namespace EventServerDbUpdate
{
    public class DatabaseServerGroupRepository : IRepositoryUpdater<KeyValuePair<string, string>>
    {
        /// <summary>
        /// Reports the class name, so the message reads "DatabaseServerGroupRepository".
        /// </summary>
        public string UpdateMessage => GetType().Name;

        private readonly ISqlExecuteHelper _sqlExecuteHelper;
        private readonly Version _version;
        /// <summary>
        /// ADO.NET treats a command timeout of 0 as no limit, so a large update is not cut off.
        /// </summary>
        private const int UnlimitedCommandTimeout = 0;

        public DatabaseServerGroupRepository(ISqlExecuteHelper sqlExecuteHelper, Version version)
        {
            _sqlExecuteHelper = sqlExecuteHelper;
            _version = version;
        }

        public void Save(params IEnumerable<KeyValuePair<string, string>>[] ids)
        {
            ids.NullCheck();
            // Only the first sequence is used. When it is missing or empty, nothing runs: no
            // connection is opened and the version is not stamped.
            if (ids.Any() && ids[0] != null && ids[0].Any())
            {
                var updateList = ids[0];
                using (var databaseConnection = _sqlExecuteHelper.GetSqlConnection())
                {
                    using (var transaction = databaseConnection.BeginTransaction())
                    {
                        try
                        {
                            // Only update operation with MD5Hashed GUID being replaced by SHA1Hashed GUID should happen in migration script.
                            // No new rows should be inserted into ServerGroup table.
                            using (var tableValue = new DataTable())
                            {
                                using (var cmd = _sqlExecuteHelper.GetSqlCommand(databaseConnection, "[dbo].[UpdateMd5ToSha1ServerGroupTable]"))
                                {
                                    cmd.CommandType = CommandType.StoredProcedure;
                                    cmd.CommandTimeout = UnlimitedCommandTimeout;

                                    // These column names and their order, MD5 first and SHA1
                                    // second, form the rows of the dbo.HashedGuidDictionary table
                                    // type passed below.
                                    tableValue.Columns.Add("md5Guid", typeof(string));
                                    tableValue.Columns.Add("sha1Guid", typeof(string));
                                    foreach (var id in updateList)
                                    {
                                        tableValue.Rows.Add(id.Key, id.Value);
                                    }

                                    var idListParam = new DatabaseParameter("@Md5Sha1Guids", SqlDbType.Structured)
                                    {
                                        TypeName = "dbo.HashedGuidDictionary",
                                        Value = tableValue
                                    };

                                    cmd.AddParameter(idListParam);
                                    // A reported count of -1 is treated as failure. The exception
                                    // lands in the catch below, which rolls the transaction back.
                                    if (cmd.ExecuteNonQuery() == -1)
                                    {
                                        throw new Exception("Failed to update ServerGroup table ");
                                    }
                                }
                            }

                            // The version is stamped last, in the same transaction, so it is
                            // committed only together with a completed update.
                            _sqlExecuteHelper.SetVersion(_version, databaseConnection, transaction);
                            transaction.Commit();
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
}
