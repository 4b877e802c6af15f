/*
 * Loads the overview of a server through reporting_web_non_recorder_overview and maps its single
 * row to a ServerOverview, in the same way RecorderOverviewComponent loads a recorder overview.
 */
using System;
using System.Data;
using VideoOS.Database.Common.DataAccess;
using VideoOS.Reporting.Web.Plugin.Business.Model;
using VideoOS.Utilities.Database;

namespace VideoOS.Reporting.Web.Plugin.DataAccess
{
    internal class ServerOverviewComponent : ReportingResourceComponent
    {
        /// <summary>
        /// Column binders for that row. The DataCollectorId property reads a column of the same
        /// name, and only the CPU and memory instance ids are read with a fallback of 0.
        /// </summary>
        private static class ServerOverviewColumns
        {
            private static SqlColumnBinder IDServer = new SqlColumnBinder("IDServer");
            private static SqlColumnBinder DataCollectorId = new SqlColumnBinder("DataCollectorId");
            private static SqlColumnBinder Type = new SqlColumnBinder("ServerType");
            private static SqlColumnBinder ServerName = new SqlColumnBinder("ServerName");
            private static SqlColumnBinder HostName = new SqlColumnBinder("HostName");
            private static SqlColumnBinder CpuInstanceId = new SqlColumnBinder("CpuInstanceId");
            private static SqlColumnBinder MemoryInstanceId = new SqlColumnBinder("MemoryInstanceId");

            public static ServerOverview Bind(DatabaseDataReader reader)
            {
                return new ServerOverview()
                {
                    ServerId = IDServer.GetStringAsGuid(reader),
                    DataCollectorId = DataCollectorId.GetInt32(reader),
                    ServerType = Type.GetString(reader),
                    ServerName = ServerName.GetString(reader),
                    HostName = HostName.GetString(reader),
                    CpuInstanceId = CpuInstanceId.GetInt32(reader, true, 0),
                    MemoryInstanceId = MemoryInstanceId.GetInt32(reader, true, 0),
                };
            }
        }

        /// <summary>
        /// Binds the id as an NVarChar string and runs the procedure inside ExecuteRetryable. It
        /// returns null when no row comes back; otherwise only the first row is bound.
        /// </summary>
        public ServerOverview GetServerOverview(Guid serverId)
        {
            try
            {
                return Connection.ExecuteRetryable(() =>
                {
                    PrepareStoredProcedure("reporting_web_non_recorder_overview");
                    BindString("@server_id", serverId.ToString(), 100, false, SqlDbType.NVarChar);
                    var reader = ExecuteReader();
                    if (!reader.Read())
                    {
                        return null;
                    }
                    return ServerOverviewColumns.Bind(reader);
                });
            }
            catch (DatabaseException ex)
            {
                // MapException in the base class throws the exception itself, so the rethrow below
                // runs only for an override that returns.
                MapException(ex);
                throw;
            }
        }
    }
}
