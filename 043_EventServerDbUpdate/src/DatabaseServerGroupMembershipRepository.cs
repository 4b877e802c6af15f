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
    /// <summary>
    /// Replaces MD5 ids with SHA1 ids in ServerGroupMembership one row at a time, then advances the
    /// schema version.
    /// </summary>
    public class DatabaseServerGroupMembershipRepository : IRepositoryUpdater<KeyValuePair<string, string>>
    {
        public string UpdateMessage => GetType().Name;

        private readonly ISqlExecuteHelper _sqlExecuteHelper;
        private readonly Version _version;
        private const int UnlimitedCommandTimeout = 0;

        public DatabaseServerGroupMembershipRepository(ISqlExecuteHelper sqlExecuteHelper, Version version)
        {
            _sqlExecuteHelper = sqlExecuteHelper;
            _version = version;
        }

        public void Save(params IEnumerable<KeyValuePair<string, string>>[] ids)
        {
            ids.NullCheck();
            // Only the first sequence is used; empty or null input does nothing and leaves the
            // version unchanged.
            if (ids.Any() && ids[0] != null && ids[0].Any())
            {
                using (var databaseConnection = _sqlExecuteHelper.GetSqlConnection())
                {
                    // Even though the below changes could be done with a single SQL statement
                    // ServerGroupMembership table must be updated 1 by 1 because some collisions
                    // might exist between the MD5 Guid list and the SHA1 one.
                    // i.e.: [Succeeded] MD5 -> SHA1 (U / U)
                    //       [Succeeded] SHA1 -> MD5 (I / U)
                    //       - Existing (to be migrated) row with SHA1 Guid becomes MD5 Guid (if SHA1 doesn't already belong to an existent different Md5 value)
                    //       - It will have ServerGroupMembership.Md5Guid = ServerGroup.Md5Guid and ServerGroupMembership.IDObject = ServerGroup.SHA1Guid
                    //       [Succeeded] MD5 -> SHA1 (U / U)
                    //       - Existing (to be migrated) row with MD5 Guid becomes SHA1 Guid
                    //       - It will have ServerGroupMembership.SHA1Guid = ServerGroup.SHA1Guid and ServerGroupMembership.IDObject = ServerGroup.SHA1Guid
                    //       [Failed] MD5 -> SHA1 (U / U)
                    //       - Although a new SHA1 row was inserted into ServerGroup table (ServerGroup.SHA1Guid) the connection has to it was lost in ServerGroupMembership table
                    //       - It will have ServerGroupMembership.MD5Guid = ServerGroup.MD5Guid and ServerGroupMembership.IDObject = ServerGroup.SHA1Guid
                    // It is assumed that all guids and parent guids follow the same migration as their respective identities.
                    // (MD5, SHA1): (U/U)
                    const string updateStatement =
                        "UPDATE [ServerGroupMembership] SET " +
                        "[LastModified] = GETUTCDATE(), " +
                        "[IDObject] = @sha1Guid" +
                        " WHERE " +
                        "[IDObject] = @md5Guid";

                    // The updates run outside any transaction, so a failure partway through leaves
                    // the rows already done migrated while the version stays unchanged.
                    foreach (var id in ids[0])
                    {
                        using (var cmd = _sqlExecuteHelper.GetSqlCommand(databaseConnection, updateStatement))
                        {
                            cmd.CommandType = CommandType.Text;
                            // Zero disables the command timeout for each update.
                            cmd.CommandTimeout = UnlimitedCommandTimeout;

                            var updateParams = new[] {
                                new DatabaseParameter("@sha1Guid", SqlDbType.NVarChar)
                                {
                                    // A null id becomes an empty string, so the WHERE clause
                                    // matches only rows whose id is empty rather than failing on
                                    // null.
                                    Value = id.Value ?? string.Empty
                                },
                                new DatabaseParameter("@md5Guid", SqlDbType.NVarChar)
                                {
                                    Value = id.Key ?? string.Empty
                                }
                            };
                            cmd.AddParameters(updateParams);

                            // A result of -1 means no row count was reported and is treated as
                            // failure; zero matched rows is accepted.
                            if (cmd.ExecuteNonQuery() == -1)
                            {
                                throw new Exception("Failed to update ServerGroupMembership table ");
                            }
                        }
                    }

                    // Only the version change is in the transaction, and it runs after all the row
                    // updates have succeeded.
                    using (var databaseTransaction = databaseConnection.BeginTransaction())
                    {
                        _sqlExecuteHelper.SetVersion(_version, databaseConnection, databaseTransaction);
                        databaseTransaction.Commit();
                    }
                }
            }
        }
    }
}
