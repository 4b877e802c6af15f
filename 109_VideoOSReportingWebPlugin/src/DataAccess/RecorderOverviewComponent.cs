/*
 * Loads recording-server details for the reporting web plugin by calling one stored procedure per
 * query and turning each result row into a model object. Each public method prepares its
 * procedure, binds the recorder id, reads rows inside Connection.ExecuteRetryable and hands each
 * row to the matching nested binder class. Each binder class's static column binders pick out
 * columns by name. The disk, adapter and storage binders also turn raw sizes or rates into a value
 * and unit pair through DataUnitUtility. Database failures pass through MapException before the
 * catch rethrows them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VideoOS.Database.Common.DataAccess;
using VideoOS.Reporting.Web.Plugin.Business.Model;
using VideoOS.Reporting.Web.Plugin.Live;
using VideoOS.Utilities.Database;

namespace VideoOS.Reporting.Web.Plugin.DataAccess
{
    /// <summary>
    /// Each query calls PrepareStoredProcedure first, then binds parameters, then executes, and
    /// keeps that order inside the retried lambda.
    /// </summary>
    internal class RecorderOverviewComponent : ReportingResourceComponent
    {
        /// <summary>
        /// Maps rows of reporting_web_recording_server_names; IDRecorder comes back as a string and
        /// GetStringAsGuid turns it into the Guid.
        /// </summary>
        private static class RecorderNameColumns
        {
            private static SqlColumnBinder IDRecorder = new SqlColumnBinder("IDRecorder");
            private static SqlColumnBinder Name = new SqlColumnBinder("Name");

            public static RecorderName Bind(DatabaseDataReader reader)
            {
                return new RecorderName()
                {
                    RecorderId = IDRecorder.GetStringAsGuid(reader),
                    Name = Name.GetString(reader),
                };
            }
        }


        /// <summary>
        /// Maps the single row of reporting_web_recorder_overview. Only the CPU and memory instance
        /// ids are read with a fallback of 0; every other column uses the plain overload, which
        /// takes no fallback.
        /// </summary>
        private static class RecorderOverviewColumns
        {
            private static SqlColumnBinder Name = new SqlColumnBinder("Name");
            private static SqlColumnBinder IDRecorder = new SqlColumnBinder("IDRecorder");
            /// <summary>
            /// The DataCollectorId property is filled from the column named CollectorId, while
            /// ServerOverviewComponent reads a column named DataCollectorId.
            /// </summary>
            private static SqlColumnBinder DataCollectorId = new SqlColumnBinder("CollectorId");
            private static SqlColumnBinder HostName = new SqlColumnBinder("HostName");
            private static SqlColumnBinder Authorized = new SqlColumnBinder("Authorized");
            private static SqlColumnBinder CpuInstanceId = new SqlColumnBinder("CpuInstanceId");
            private static SqlColumnBinder MemoryInstanceId = new SqlColumnBinder("MemoryInstanceId");

            public static RecorderOverview Bind(DatabaseDataReader reader)
            {
                return new RecorderOverview()
                {
                    Name = Name.GetString(reader),
                    RecorderId = IDRecorder.GetStringAsGuid(reader),
                    DataCollectorId = DataCollectorId.GetInt32(reader),
                    HostName = HostName.GetString(reader),
                    Authorized = Authorized.GetBoolean(reader),
                    CpuInstanceId = CpuInstanceId.GetInt32(reader, true, 0),
                    MemoryInstanceId = MemoryInstanceId.GetInt32(reader, true, 0),
                };
            }
        }

        /// <summary>
        /// Maps one row per drive from reporting_web_details_disks. Every column is read with a
        /// fallback, so sizes fall back to 0, names to an empty string and instance ids to -1.
        /// </summary>
        private static class DiskOverviewColumns
        {
            private static SqlColumnBinder DriveName = new SqlColumnBinder("DriveName");
            private static SqlColumnBinder MediaDataUsed = new SqlColumnBinder("MediaDataUsed");
            private static SqlColumnBinder MediaDataUsedInstanceId = new SqlColumnBinder("MediaDataUsedInstanceId");
            private static SqlColumnBinder OtherDataUsed = new SqlColumnBinder("OtherDataUsed");
            private static SqlColumnBinder DiskOtherDataInstanceId = new SqlColumnBinder("DiskOtherDataInstanceId");
            private static SqlColumnBinder FreeData = new SqlColumnBinder("FreeData");
            private static SqlColumnBinder DiskFreeBytesInstanceId = new SqlColumnBinder("DiskFreeBytesInstanceId");
            private static SqlColumnBinder TotalSize = new SqlColumnBinder("TotalSize");
            private static SqlColumnBinder DiskWriteSpeedInstanceId = new SqlColumnBinder("DiskWriteSpeedInstanceId");
            private static SqlColumnBinder DiskWriteSpeedInstanceName = new SqlColumnBinder("DiskWriteSpeedInstanceName");
            private static SqlColumnBinder DiskReadSpeedInstanceId = new SqlColumnBinder("DiskReadSpeedInstanceId");
            private static SqlColumnBinder DiskReadSpeedInstanceName = new SqlColumnBinder("DiskReadSpeedInstanceName");

            public static DiskOverview Bind(DatabaseDataReader reader)
            {
                // The three DiskCounter objects are created first because the steps below fill
                // their members one at a time.
                var item = new DiskOverview()
                {
                    MediaDataUsed = new DiskCounter(),
                    OtherDataUsed = new DiskCounter(),
                    FreeData = new DiskCounter()
                };
                item.DiskName = DriveName.GetString(reader, true, "");

                // Raw byte counts are scaled through the Bytes, KB, MB, GB list. Item1 of the
                // returned pair becomes Value and Item2 becomes Unit, while Raw keeps the unscaled
                // bytes for later arithmetic.
                var mediaRaw = MediaDataUsed.GetInt64(reader, true, 0);
                var mediaVal = DataUnitUtility.GetCalculatedUnit(mediaRaw, new[] { Unit.Bytes, Unit.KB, Unit.MB, Unit.GB }, 1024, 1024);
                item.MediaDataUsed.Raw = mediaRaw;
                item.MediaDataUsed.Unit = mediaVal.Item2;
                item.MediaDataUsed.Value = mediaVal.Item1;
                item.MediaDataUsed.InstanceId = MediaDataUsedInstanceId.GetInt32(reader, true, -1);

                var otherRaw = OtherDataUsed.GetInt64(reader, true, 0);
                var otherVal = DataUnitUtility.GetCalculatedUnit(otherRaw, new[] { Unit.Bytes, Unit.KB, Unit.MB, Unit.GB }, 1024, 1024);
                item.OtherDataUsed.Raw = otherRaw;
                item.OtherDataUsed.Unit = otherVal.Item2;
                item.OtherDataUsed.Value = otherVal.Item1;
                item.OtherDataUsed.InstanceId = DiskOtherDataInstanceId.GetInt32(reader, true, -1);

                var freeRaw = FreeData.GetInt64(reader, true, 0);
                var freeVal = DataUnitUtility.GetCalculatedUnit(freeRaw, new[] { Unit.Bytes, Unit.KB, Unit.MB, Unit.GB }, 1024, 1024);
                item.FreeData.Raw = freeRaw;
                item.FreeData.Unit = freeVal.Item2;
                item.FreeData.Value = freeVal.Item1;
                item.FreeData.InstanceId = DiskFreeBytesInstanceId.GetInt32(reader, true, -1);

                // Total size is not a DiskCounter, so its scaled value, its unit and its raw bytes
                // go into three separate properties.
                var totalSizeRaw = TotalSize.GetInt64(reader, true, 0);
                var totalSizeVal = DataUnitUtility.GetCalculatedUnit(totalSizeRaw, new[] { Unit.Bytes, Unit.KB, Unit.MB, Unit.GB }, 1024, 1024);
                item.TotalDataSize = totalSizeVal.Item1;
                item.TotalDataSizeUnit = totalSizeVal.Item2;
                item.TotalSizeInBytes = totalSizeRaw;

                // The speed counters get only an instance id and a name here; no speed value is
                // read.
                item.DiskWriteSpeedInstanceId = DiskWriteSpeedInstanceId.GetInt32(reader, true, -1);
                item.DiskWriteSpeedInstanceName = DiskWriteSpeedInstanceName.GetString(reader, true, "");

                item.DiskReadSpeedInstanceId = DiskReadSpeedInstanceId.GetInt32(reader, true, -1);
                item.DiskReadSpeedInstanceName = DiskReadSpeedInstanceName.GetString(reader, true, "");

                return item;
            }
        }

        /// <summary>
        /// Maps one row per network adapter from reporting_web_details_adapter. Rates are read as
        /// doubles and scaled through BytesSec, KBSec, MBSec, so MB per second is the largest unit
        /// shown. Instance ids here fall back to 0, not to -1 as in the disk binder, so a check for
        /// an unset id has to match the counter type.
        /// </summary>
        private static class AdapterOverviewColumns
        {
            private static SqlColumnBinder AdapterName = new SqlColumnBinder("AdapterName");
            private static SqlColumnBinder AdapterTotal = new SqlColumnBinder("AdapterTotal");
            private static SqlColumnBinder AdapterTotalInstanceId = new SqlColumnBinder("AdapterTotalInstanceId");
            private static SqlColumnBinder AdapterReceived = new SqlColumnBinder("AdapterReceived");
            private static SqlColumnBinder AdapterRecievedInstanceId = new SqlColumnBinder("AdapterReceivedInstanceId");
            private static SqlColumnBinder AdapterSent = new SqlColumnBinder("AdapterSent");
            private static SqlColumnBinder AdapterSentInstanceId = new SqlColumnBinder("AdapterSentInstanceId");

            public static AdapterOverview Bind(DatabaseDataReader reader)
            {
                var item = new AdapterOverview()
                {
                    AdapterTotal = new AdapterCounter(),
                    AdapterReceived = new AdapterCounter(),
                    AdapterSent = new AdapterCounter()
                };
                item.AdapterName = AdapterName.GetString(reader, true, "");

                var totalRaw = AdapterTotal.GetDouble(reader, true, 0);
                item.AdapterTotal.Raw = totalRaw;
                var totalVal = DataUnitUtility.GetCalculatedUnit(totalRaw, new[] { Unit.BytesSec, Unit.KBSec, Unit.MBSec }, 1024f, 1024);
                item.AdapterTotal.Unit = totalVal.Item2;
                item.AdapterTotal.Value = totalVal.Item1;
                item.AdapterTotal.InstanceId = AdapterTotalInstanceId.GetInt32(reader, true, 0);

                var receivedRaw = AdapterReceived.GetDouble(reader, true, 0);
                item.AdapterReceived.Raw = receivedRaw;
                var receivedVal = DataUnitUtility.GetCalculatedUnit(receivedRaw, new[] { Unit.BytesSec, Unit.KBSec, Unit.MBSec }, 1024f, 1024);
                item.AdapterReceived.Unit = receivedVal.Item2;
                item.AdapterReceived.Value = receivedVal.Item1;
                item.AdapterReceived.InstanceId = AdapterRecievedInstanceId.GetInt32(reader, true, 0);

                var sentRaw = AdapterSent.GetDouble(reader, true, 0);
                item.AdapterSent.Raw = sentRaw;
                var sentVal = DataUnitUtility.GetCalculatedUnit(sentRaw, new[] { Unit.BytesSec, Unit.KBSec, Unit.MBSec }, 1024f, 1024);
                item.AdapterSent.Unit = sentVal.Item2;
                item.AdapterSent.Value = sentVal.Item1;
                item.AdapterSent.InstanceId = AdapterSentInstanceId.GetInt32(reader, true, 0);

                return item;
            }
        }

        /// <summary>
        /// Maps one row per storage from reporting_web_details_storages. Only ArchiveId and
        /// instance_id are read with fallbacks; the id, name, path, default flag, size, retention
        /// and used columns use the plain overloads.
        /// </summary>
        private static class StorageOverviewColumns
        {
            private static SqlColumnBinder StorageId = new SqlColumnBinder("StorageId");
            private static SqlColumnBinder ArchiveId = new SqlColumnBinder("ArchiveId");
            private static SqlColumnBinder StorageName = new SqlColumnBinder("StorageName");
            private static SqlColumnBinder StoragePath = new SqlColumnBinder("StoragePath");
            private static SqlColumnBinder IsDefaultStorage = new SqlColumnBinder("IsDefaultStorage");
            private static SqlColumnBinder StorageSize = new SqlColumnBinder("StorageSize");
            private static SqlColumnBinder RetainDays = new SqlColumnBinder("RetainDays");
            private static SqlColumnBinder RecRetain = new SqlColumnBinder("RecRetain");
            private static SqlColumnBinder StorageUsed = new SqlColumnBinder("StorageUsed");
            private static SqlColumnBinder MaxRetain = new SqlColumnBinder("max_retain");
            private static SqlColumnBinder InstanceId = new SqlColumnBinder("instance_id");

            public static StorageOverview Bind(DatabaseDataReader reader)
            {
                var item = new StorageOverview();
                item.StorageId = StorageId.GetString(reader);
                item.ArchiveId = ArchiveId.GetString(reader, true, "");
                item.Name = StorageName.GetString(reader);
                item.Path = StoragePath.GetString(reader);
                item.IsDefault = IsDefaultStorage.GetBoolean(reader);

                // StorageSize is in megabytes: the unit list starts at MB, and SizeRaw multiplies
                // by 1024 twice to get bytes, so 500 becomes 524,288,000.
                var sizeRaw = StorageSize.GetInt64(reader);
                var sizeVal = DataUnitUtility.GetCalculatedUnit(sizeRaw, new[] { Unit.MB, Unit.GB, Unit.TB }, 1024, 1024);
                item.Size = sizeVal.Item1;
                item.SizeUnit = sizeVal.Item2;
                item.SizeRaw = sizeRaw * 1024L * 1024L;

                item.RetainDays = RetainDays.GetInt32(reader);
                item.RecordingRetain = RecRetain.GetInt32(reader);

                // StorageUsed is in bytes, since its unit list starts at Bytes and runs up to TB.
                // This lets the percentage below divide it directly by SizeRaw.
                var usedRaw = StorageUsed.GetInt64(reader);
                var usedVal = DataUnitUtility.GetCalculatedUnit(usedRaw, new[] { Unit.Bytes, Unit.KB, Unit.MB, Unit.GB, Unit.TB }, 1024, 1024);
                item.Used = usedVal.Item1;
                item.UsedUnit = usedVal.Item2;
                item.MaxRetain = MaxRetain.GetInt32(reader);
                item.DiskUsageInstanceId = InstanceId.GetInt32(reader, true, 0);
                // Decimal division keeps the fraction before the cast truncates it: 512 MB used of
                // 1 GB gives 50. A storage size of 0 makes SizeRaw 0 and the percentage is
                // reported as 0.
                item.UsedPercent = item.SizeRaw == 0 ? 0 : (int)(usedRaw / (decimal)item.SizeRaw * 100);
                return item;
            }
        }

        /// <summary>
        /// Returns the names of the given recorders. The ids are enumerated and bound as strings
        /// into a table parameter. The result holds one entry per returned row, so its length and
        /// order follow the procedure, not the input.
        /// </summary>
        public RecorderName[] QueryRecorderNames(IEnumerable<Guid> recorderIds)
        {
            try
            {
                return Connection.ExecuteRetryable(() =>
                {
                    PrepareStoredProcedure("reporting_web_recording_server_names");
                    BindIdTable("@recorder_ids", recorderIds.Select(g => g.ToString()));
                    var reader = ExecuteReader();
                    // The list is created inside the lambda, so if ExecuteRetryable runs the
                    // lambda again, rows from an earlier attempt are not carried over.
                    var result = new List<RecorderName>();
                    while (reader.Read())
                    {
                        result.Add(RecorderNameColumns.Bind(reader));
                    }
                    return result.ToArray();
                });
            }
            catch (DatabaseException ex)
            {
                // MapException in ReportingResourceComponent throws the exception itself; the
                // throw below runs only if an override returns.
                MapException(ex);
                throw;
            }
        }

        /// <summary>
        /// Binds the id with BindGuidType, while the other queries here pass it as an NVarChar
        /// string of up to 100 characters.
        /// </summary>
        public string GetRecordingServerWebAddress(Guid recorderId)
        {
            try
            {
                return Connection.ExecuteRetryable(() =>
                {
                    PrepareStoredProcedure("reporting_web_recording_server_web_address");
                    BindGuidType("@recorder_id", recorderId);
                    // The address comes from a single execution through ExecuteScalar. Null is
                    // returned when the recorder has no row.
                    var address = ExecuteScalar();
                    if (address == null)
                    {
                        return null;
                    }
                    return (string)address;
                });
            }
            catch (DatabaseException ex)
            {
                MapException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the overview built from the first row, or null when the procedure returns no
        /// row; later rows are never read.
        /// </summary>
        public RecorderOverview GetRecorderOverview(Guid recorderId)
        {
            try
            {
                return Connection.ExecuteRetryable(() =>
                {
                    PrepareStoredProcedure("reporting_web_recorder_overview");
                    // Guid.ToString gives the 36-character hyphenated form, which fits within the
                    // 100-character parameter.
                    BindString("@recorder_id", recorderId.ToString(), 100, false, SqlDbType.NVarChar);
                    DatabaseDataReader reader = ExecuteReader();
                    if (!reader.Read())
                    {
                        return null;
                    }
                    return RecorderOverviewColumns.Bind(reader);
                });
            }
            catch (DatabaseException ex)
            {
                MapException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns one DiskOverview per row; a recorder with no matching rows gives an empty array,
        /// not null.
        /// </summary>
        public DiskOverview[] GetDiskOverview(Guid recorderId)
        {
            try
            {
                return Connection.ExecuteRetryable(() =>
                {
                    PrepareStoredProcedure("reporting_web_details_disks");
                    BindString("@IDRecorder", recorderId.ToString(), 100, false, SqlDbType.NVarChar);
                    var reader = ExecuteReader();
                    var result = new List<DiskOverview>();
                    while (reader.Read())
                    {
                        result.Add(DiskOverviewColumns.Bind(reader));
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
        /// Like GetDiskOverview, this returns an empty array rather than null when no rows come
        /// back.
        /// </summary>
        public AdapterOverview[] GetAdapterOverview(Guid recorderId)
        {
            try
            {
                return Connection.ExecuteRetryable(() =>
                {
                    PrepareStoredProcedure("reporting_web_details_adapter");
                    BindString("@IDRecorder", recorderId.ToString(), 100, false, SqlDbType.NVarChar);
                    var reader = ExecuteReader();
                    var result = new List<AdapterOverview>();
                    while (reader.Read())
                    {
                        result.Add(AdapterOverviewColumns.Bind(reader));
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
        /// Each storage row becomes one StorageOverview; no rows gives an empty array rather than
        /// null.
        /// </summary>
        public StorageOverview[] GetStorageOverview(Guid recorderId)
        {
            try
            {
                return Connection.ExecuteRetryable(() =>
                {
                    PrepareStoredProcedure("reporting_web_details_storages");
                    BindString("@IDRecorder", recorderId.ToString(), 100, false, SqlDbType.NVarChar);
                    var reader = ExecuteReader();
                    var result = new List<StorageOverview>();
                    while (reader.Read())
                    {
                        result.Add(StorageOverviewColumns.Bind(reader));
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
    }
}
