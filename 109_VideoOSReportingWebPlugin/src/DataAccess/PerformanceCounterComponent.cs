/*
 * Reads performance data from the reporting database through stored procedures. It returns a
 * single maximum physical memory figure per data collector, and time series for a performance
 * counter instance or for a recorder's disk. The history readers bind their parameters, read every
 * row, and map each one through a nested static column binder. The binder shifts each collection
 * time by the same minute offset that was sent to the procedure. Database errors are passed to
 * MapException and then rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using VideoOS.Database.Common;
using VideoOS.Database.Common.DataAccess;
using VideoOS.Reporting.Web.Plugin.Business.Model;
using VideoOS.Utilities.Database;

namespace VideoOS.Reporting.Web.Plugin.DataAccess
{
    internal class PerformanceCounterComponent : ReportingResourceComponent
    {
        public int GetMaxPhysicalMemory(int datacollectorId)
        {
            try
            {
                PrepareStoredProcedure("reporting_web_max_physical_memory");

                BindInt("@data_collector_id", datacollectorId);

                // The scalar is converted with the invariant culture. Convert.ToInt32 turns a null
                // object into 0.
                return Convert.ToInt32(ExecuteScalar(), CultureInfo.InvariantCulture);
            }
            catch (DatabaseException ex)
            {
                MapException(ex);
                // A bare throw rethrows the original exception with its stack trace once
                // MapException returns.
                throw;
            }
        }

        public HistoryData[] GetHistoryData(Timescale timeScale, int instanceId, int offsetMinutes)
        {
            try
            {
                // Preparing, binding and reading all sit inside the delegate, so any run of it
                // starts from a fresh procedure and a fresh list.
                return Connection.ExecuteRetryable(() =>
                {
                    PrepareStoredProcedure("reporting_web_history_performance_data");

                    BindEnumType("@time_scale", typeof(Timescale), timeScale);

                    BindInt("@instance_id", instanceId);

                    BindInt("@offset_minutes", offsetMinutes);

                    var reader = ExecuteReader();
                    var list = new List<HistoryData>();
                    while (reader.Read())
                    {
                        // The offset is applied twice in effect: once as a procedure parameter and
                        // once here to each row's time. For example, an offset of 60 turns 10:00
                        // into 11:00.
                        list.Add(HistoryDataColumns.Bind(reader, offsetMinutes));
                    }

                    return list.ToArray();
                });
                
            }
            catch (DatabaseException ex)
            {
                MapException(ex);
                throw;
            }
        }

        private static class HistoryDataColumns
        {
            /// <summary>
            /// Column binders are created once per AppDomain and shared by every call. They look
            /// columns up by these exact names.
            /// </summary>
            private static SqlColumnBinder CalculatedValue = new SqlColumnBinder("calculated_value");
            private static SqlColumnBinder CollectionTime = new SqlColumnBinder("collection_time");

            public static HistoryData Bind(DatabaseDataReader reader, int offset)
            {
                var value = CalculatedValue.GetDouble(reader);
                var time = CollectionTime.GetDateTime(reader).AddMinutes(offset);
                return new HistoryData { Value = value , Time = time };
            }
        }

        public DiskHistoryData[] GetDiskHistoryData(Timescale timeScale, string driveName, Guid recorderId, int offsetMinutes, long maxValue)
        {
            try
            {
                return Connection.ExecuteRetryable(() =>
                {
                    PrepareStoredProcedure("reporting_web_history_performance_data_disk");

                    BindEnumType("@time_scale", typeof(Timescale), timeScale);

                    // The drive name is bound as NVarChar with a length of 100.
                    BindString("@disk_name", driveName, 100, false, SqlDbType.NVarChar);

                    BindGuidType("@IDrecorder", recorderId);

                    BindInt("@offset_minutes", offsetMinutes);

                    BindLong("@max_value", maxValue);

                    var reader = ExecuteReader();
                    var list = new List<DiskHistoryData>();
                    while (reader.Read())
                    {
                        list.Add(DiskHistoryDataColumns.Bind(reader, offsetMinutes));
                    }

                    return list.ToArray();
                });

            }
            catch (DatabaseException ex)
            {
                MapException(ex);
                throw;
            }
        }

        private static class DiskHistoryDataColumns
        {
            private static SqlColumnBinder MediaBytes = new SqlColumnBinder("MediaBytes");
            private static SqlColumnBinder FreeBytes = new SqlColumnBinder("FreeBytes");
            private static SqlColumnBinder OtherBytes = new SqlColumnBinder("OtherBytes");
            private static SqlColumnBinder CollectionTime = new SqlColumnBinder("collection_time");

            /// <summary>
            /// All three byte columns are read as doubles, and the time is shifted by the caller's
            /// offset exactly as in HistoryDataColumns.
            /// </summary>
            public static DiskHistoryData Bind(DatabaseDataReader reader, int offset)
            {
                var valuemedia = MediaBytes.GetDouble(reader);
                var valuefree = FreeBytes.GetDouble(reader);
                var valueother = OtherBytes.GetDouble(reader);
                var time = CollectionTime.GetDateTime(reader).AddMinutes(offset);
                return new DiskHistoryData { MediaBytes = valuemedia, FreeBytes = valuefree, OtherBytes = valueother, Time = time };
            }
        }
    }
}
