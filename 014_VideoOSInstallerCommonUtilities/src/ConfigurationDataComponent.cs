/*
 * Runs two queries against a database through VideoOS.Utilities.Database, using SQL text kept in
 * the SqlResources class. Each query creates its own connection and command inside using blocks,
 * so an instance holds only the connection string. Any failure, including a failed cast of a
 * result, is rethrown as ConfigurationDataException with the original exception inside.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VideoOS.Installer.Common.Utilities.Properties;
using VideoOS.Utilities.Database;

namespace VideoOS.Installer.Common.Utilities
{
    public sealed class ConfigurationDataComponent : IConfigurationDataComponent, IDisposable
    {
        private string connectionString;

        /// <summary>
        /// Only null is rejected; an empty string is accepted and would fail at the first query.
        /// </summary>
        public ConfigurationDataComponent(string connectionString)
        {
            if (connectionString == null)
                throw new ArgumentNullException(nameof(connectionString));

            this.connectionString = connectionString;
        }

        /// <summary>
        /// The scalar is cast straight to int, so the query must return an int. Any other type, or
        /// null, fails the cast and surfaces as ConfigurationDataException.
        /// </summary>
        public int QueryRecordingServerCountPre2020R1()
        {
            try
            {
                using (var connection = new DatabaseConnection(connectionString))
                {
                    using (DatabaseCommand command = connection.CreateCommand(SqlResources.CheckForLegacyRecordingServers))
                    {
                        command.CommandType = CommandType.Text;
                        return (int)command.ExecuteScalar(); // Always returns a value
                    }
                }
            }
            catch (Exception e)
            {
                throw new ConfigurationDataException("Query to database failed. See inner exception for details.", e);
            }
        }

        /// <summary>
        /// Each row supplies a flag and a device count. DuplicateExists is true if there is any row
        /// at all, DuplicateCamerasExist if some count is above zero, and
        /// DuplicateHardwareGuidSettings if some flag is set. Example: rows (false, 0) and (true,
        /// 0) give (true, false, true), and no rows give all false.
        /// </summary>
        public (bool DuplicateExists, bool DuplicateCamerasExist, bool DuplicateHardwareGuidSettings) QueryDuplicateDevicesInfo()
        {
            try
            {
                using (var connection = new DatabaseConnection(connectionString))
                {
                    using (var command = connection.CreateCommand(SqlResources.QueryDuplicateDevicesInfo))
                    {
                        command.CommandType = CommandType.Text;
                        var result = new List<(bool kindGuidChanged, int deviceCount)>();
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                result.Add((reader.GetBoolean(0), reader.GetInt32(1)));
                            }
                        }

                        return (result.Any(), result.Any(r => r.deviceCount > 0), result.Any(r => r.kindGuidChanged));
                    }
                }
            }
            catch (Exception e)
            {
                throw new ConfigurationDataException("Query to database failed. See inner exception for details.", e);
            }
        }

        #region IDisposable

        /// <summary>
        /// There is nothing to release, because each query disposes its own connection and command.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion IDisposable
    }
}
