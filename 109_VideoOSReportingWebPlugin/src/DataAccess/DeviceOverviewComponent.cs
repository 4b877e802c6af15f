/*
 * Reads device overview rows for the reporting web plugin from stored procedures, selected by
 * recorder, device group or single device, and also reads per-device instance ids. Each public
 * method runs a prepare, bind, execute and read sequence inside Connection.ExecuteRetryable, and
 * maps each returned row into a model object through a nested binder class that holds static
 * column binders. The three overview queries share one row mapper, so their procedures have to
 * return the same column set. Database errors pass through MapException before the original
 * exception is rethrown.
 */
using System;
using System.Collections.Generic;
using VideoOS.Database.Common.DataAccess;
using VideoOS.Utilities.Database;

using VideoOS.Reporting.Web.Plugin.Business.Model;

using System.Linq;
namespace VideoOS.Reporting.Web.Plugin.DataAccess
{
    internal class DeviceOverviewComponent : ReportingResourceComponent
    {
        /// <summary>
        /// Returns one DeviceOverview per row for the given recorder, in the order the procedure
        /// yields them; no rows gives an empty array, not null.
        /// </summary>
        public DeviceOverview[] GetDeviceOverviewByRecorder(Guid recorderId)
        {
            try
            {
                // Preparation and binding sit inside the lambda, so every run of it, including any
                // repeat by ExecuteRetryable, starts from a freshly prepared and bound command.
                return Connection.ExecuteRetryable(() =>
                {
                    PrepareStoredProcedure("reporting_web_device_overview_by_recorder_id");
                    BindGuidType("@recorder_id", recorderId);
                    var reader = ExecuteReader();

                    var result = new List<DeviceOverview>();
                    while (reader.Read())
                    {
                        result.Add(DeviceOverviewColumns.Bind(reader));
                    }

                    return result.ToArray();
                });
            }
            catch (DatabaseException ex)
            {
                // If MapException returns without throwing, the bare throw rethrows the original
                // DatabaseException with its stack trace intact.
                MapException(ex);
                throw;
            }
        }

        /// <summary>
        /// Follows the same flow as the recorder query, but keyed by device group id.
        /// </summary>
        public DeviceOverview[] GetDeviceOverviewByGroup(Guid groupId)
        {
            try
            {
                return Connection.ExecuteRetryable(() =>
                {
                    PrepareStoredProcedure("reporting_web_device_overview_by_group_id");
                    BindGuidType("@device_group_id ", groupId);
                    var reader = ExecuteReader();

                    var result = new List<DeviceOverview>();
                    while (reader.Read())
                    {
                        result.Add(DeviceOverviewColumns.Bind(reader));
                    }

                    return result.ToArray();
                });
            }
            catch (DatabaseException ex)
            {
                MapException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns an array even though it is keyed by one device, since every row the procedure
        /// returns is mapped.
        /// </summary>
        public DeviceOverview[] GetDeviceOverview(Guid deviceId)
        {
            try
            {
                return Connection.ExecuteRetryable(() =>
                {
                    PrepareStoredProcedure("reporting_web_device_overview_by_device_id");
                    BindGuidType("@device_id", deviceId);
                    var reader = ExecuteReader();

                    var result = new List<DeviceOverview>();
                    while (reader.Read())
                    {
                        result.Add(DeviceOverviewColumns.Bind(reader));
                    }

                    return result.ToArray();
                });
            }
            catch (DatabaseException ex)
            {
                MapException(ex);
                throw;
            }
        }
        
        /// <summary>
        /// Reads only the first row; any later rows are ignored, and an empty result yields null,
        /// so callers must check for null.
        /// </summary>
        public DeviceInstancesOverview GetDeviceInstancesOverview(Guid deviceId)
        {
            try
            {
                return Connection.ExecuteRetryable(() =>
                {
                    PrepareStoredProcedure("reporting_web_device_instances");
                    BindGuidType("@device_id", deviceId);
                    var reader = ExecuteReader();

                    if (!reader.Read())
                    {
                        return null;
                    }

                    return DeviceInstancesOverviewColumns.Bind(reader);
                });
            }
            catch (DatabaseException ex)
            {
                MapException(ex);
                throw;
            }
        }

        /// <summary>
        /// Shared by all three overview queries, so each of those procedures needs to return every
        /// column named below.
        /// </summary>
        private static class DeviceOverviewColumns
        {
            /// <summary>
            /// Ids are read as strings and converted to Guids, while the collector id is read as a
            /// 32-bit integer; RecordingServerName and DeviceHostName are filled from the columns
            /// named RecorderName and CameraHostName.
            /// </summary>
            public static DeviceOverview Bind(DatabaseDataReader reader)
            {
                return new DeviceOverview
                {
                    DeviceId = DeviceId.GetStringAsGuid(reader),
                    DeviceName = DeviceName.GetString(reader),
                    RecorderWebserverUri = RecorderWebServerUri.GetString(reader),
                    RecordingStorageName = RecordingStorageName.GetString(reader),
                    RecordingServerName = RecorderName.GetString(reader),
                    DeviceHostName = CameraHostName.GetString(reader),
                    RecorderId = RecorderId.GetStringAsGuid(reader),
                    DataCollectorId = CollectorId.GetInt32(reader)
                };
            }
            /// <summary>
            /// Static fields are initialized before the first call to Bind, so declaring them after
            /// the method causes no problem.
            /// </summary>
            private static SqlColumnBinder DeviceId = new SqlColumnBinder("DeviceId");
            private static SqlColumnBinder DeviceName = new SqlColumnBinder("DeviceName");
            private static SqlColumnBinder RecorderWebServerUri = new SqlColumnBinder("RecorderWebServerUri");
            private static SqlColumnBinder RecordingStorageName = new SqlColumnBinder("RecordingStorageName");
            private static SqlColumnBinder RecorderName = new SqlColumnBinder("RecorderName");
            private static SqlColumnBinder CameraHostName = new SqlColumnBinder("CameraHostName");
            private static SqlColumnBinder RecorderId = new SqlColumnBinder("RecorderId");
            private static SqlColumnBinder CollectorId = new SqlColumnBinder("CollectorId");
        }
        
        /// <summary>
        /// Maps the single row read by GetDeviceInstancesOverview into its two instance ids.
        /// </summary>
        private static class DeviceInstancesOverviewColumns
        {
            public static DeviceInstancesOverview Bind(DatabaseDataReader reader)
            {
                return new DeviceInstancesOverview
                {
                    NetworkLoadInstanceId = NetworkLoadInstanceId.GetInt32(reader, true, 0),
                    StorageUsageInstanceId = StorageUsageInstanceId.GetInt32(reader, true, 0),
                };
            }
            private static SqlColumnBinder NetworkLoadInstanceId = new SqlColumnBinder("NetworkLoadInstanceId");
            private static SqlColumnBinder StorageUsageInstanceId = new SqlColumnBinder("StorageUsageInstanceId");
        }
    }
}
