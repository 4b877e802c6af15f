/*
 * Serves device status lists for a recorder, a camera group or a single camera from three
 * in-memory caches keyed by Guid, and refreshes those caches in the background. A Get method
 * returns whatever is cached while holding that dictionary's lock. On a miss it builds placeholder
 * statuses from database overview rows, stores them as pending and starts a long-running task.
 * That task runs the matching Query method, which fetches live status through
 * RecorderStatusService and replaces the entry, or on failure clears the pending flag. Both of
 * those paths also purge entries older than 100 seconds under the same lock the readers take.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using VideoOS.Reporting.Web.Plugin.Base;
using VideoOS.Reporting.Web.Plugin.Business.Model;
using VideoOS.Reporting.Web.Plugin.Communication;
using VideoOS.Reporting.Web.Plugin.Live;

namespace VideoOS.Reporting.Web.Plugin.Business
{
    public static class DeviceStatusProvider
    {
        /// <summary>
        /// Each of these dictionaries is also its own lock object: the Get methods, the background
        /// update and reset paths, and ClearAllCache all lock on the dictionary instance.
        /// Reassigning a field to a new dictionary would leave some code holding a lock on the old
        /// one.
        /// </summary>
        private static Dictionary<Guid, CacheEntry<List<DeviceStatus>>> DeviceStatusCacheByRecorderDic = new Dictionary<Guid, CacheEntry<List<DeviceStatus>>>();
        private static Dictionary<Guid, CacheEntry<List<DeviceStatus>>> DeviceStatusCacheByDevGroupDic = new Dictionary<Guid, CacheEntry<List<DeviceStatus>>>();
        private static Dictionary<Guid, CacheEntry<List<DeviceStatus>>> DeviceStatusCacheByDeviceDic = new Dictionary<Guid, CacheEntry<List<DeviceStatus>>>();
        /// <summary>
        /// This is the age in seconds after which a read starts a refresh. The stale list is still
        /// returned on that read. It is separate from the 100-second age at which PurgeCache drops
        /// an entry entirely.
        /// </summary>
        private const int CacheRetention = 10; //secs

        /// <summary>
        /// Returns cached statuses for every device on the recorder, plus their summed used space.
        /// The first call for a recorder returns placeholders with unknown state and zero space,
        /// because live data arrives only after the background query finishes.
        /// </summary>
        internal static DeviceStatusResult GetDeviceStatusByRecorderId(Guid recorderId, IServiceLogger serviceLogger)
        {
            var deviceStatusResult = new DeviceStatusResult();
            lock (DeviceStatusCacheByRecorderDic)
            {
                if (DeviceStatusCacheByRecorderDic.TryGetValue(recorderId, out var cacheEntry))
                {
                    // PendingUpdate keeps to one refresh per key at a time. For example, an entry
                    // 12 seconds old that is not pending is flagged and a task is started. A
                    // second call a moment later sees the flag and starts nothing, and both calls
                    // return the 12-second-old list.
                    if (!cacheEntry.PendingUpdate && (DateTime.UtcNow - cacheEntry.Timestamp > TimeSpan.FromSeconds(CacheRetention)))
                    {
                        cacheEntry.PendingUpdate = true;
                        //start new task to update cache
                        Task.Factory.StartNew((state) => { QueryDeviceStatusByRecorderId(recorderId, serviceLogger); }, "QueryDeviceStatusByRecorderId task", TaskCreationOptions.LongRunning);
                    }
                    // The raw byte counts are summed as a long before any unit conversion, so the
                    // rounding of the displayed unit does not add up across devices.
                    long sumUsedBytes = 0;
                    foreach (var entry in cacheEntry.Entry)
                    {
                        sumUsedBytes += entry.UsedSpaceInBytesRaw;
                    }
                    // ToArray gives the caller its own array, separate from the list stored in the
                    // cache entry.
                    deviceStatusResult.DeviceStatus = cacheEntry.Entry.ToArray();
                    (var item, var unit) = DataUnitUtility.GetCalculatedUnit(sumUsedBytes, new[] { Unit.Bytes, Unit.KB, Unit.MB, Unit.GB }, 999, 1024);
                    // The total and its unit come from GetCalculatedUnit, which chooses among
                    // Bytes, KB, MB and GB for the summed byte count.
                    deviceStatusResult.TotalUsedSpace = item;
                    deviceStatusResult.TotalUsedSpaceUnit = unit;
                    return deviceStatusResult;
                }
                else
                {
                    // On a miss the database query runs while the dictionary lock is held, so
                    // other callers for any recorder wait until it finishes.
                    serviceLogger.LogToServerLog(string.Format(CultureInfo.InvariantCulture, "DeviceStatus by RecorderId, no cache yet for: '{0}'", recorderId), LogType.Information);
                    var deviceOverviewArr = Database.GetDeviceOverviewByRecorderId(recorderId);
                    var deviceStatusList = new List<DeviceStatus>();
                    foreach (var deviceOverview in deviceOverviewArr)
                    {
                        var deviceStatus = DeviceOverviewDeviceStatus(deviceOverview);
                        deviceStatusList.Add(deviceStatus);
                    }

                    // The new entry is flagged as pending before it is stored, so callers arriving
                    // before the background query completes do not start a second refresh for this
                    // key.
                    cacheEntry = new CacheEntry<List<DeviceStatus>>(deviceStatusList);
                    cacheEntry.PendingUpdate = true;
                    DeviceStatusCacheByRecorderDic[recorderId] = cacheEntry;

                    //start new task to update cache
                    Task.Factory.StartNew((state) => { QueryDeviceStatusByRecorderId(recorderId, serviceLogger); }, "QueryDeviceStatusByRecorderId task", TaskCreationOptions.LongRunning);

                    deviceStatusResult.DeviceStatus = deviceStatusList.ToArray();
                    // The placeholders all carry zero used space, so the total is reported as 0
                    // with the Unknown unit rather than being computed.
                    deviceStatusResult.TotalUsedSpace = 0;
                    deviceStatusResult.TotalUsedSpaceUnit = Unit.Unknown;
                    return deviceStatusResult;
                }
            }
        }

        /// <summary>
        /// This works the same way as the recorder variant, but it is keyed by camera group, reads
        /// overview rows by group id and uses its own cache dictionary and lock.
        /// </summary>
        internal static DeviceStatusResult GetDeviceStatusByCameraGroupId(Guid cameraGroupId, IServiceLogger serviceLogger)
        {
            var deviceStatusResult = new DeviceStatusResult();
            lock (DeviceStatusCacheByDevGroupDic)
            {
                if (DeviceStatusCacheByDevGroupDic.TryGetValue(cameraGroupId, out var cacheEntry))
                {
                    if (!cacheEntry.PendingUpdate && (DateTime.UtcNow - cacheEntry.Timestamp > TimeSpan.FromSeconds(CacheRetention)))
                    {
                        cacheEntry.PendingUpdate = true;
                        //start new task to update cache
                        Task.Factory.StartNew((state) => { QueryDeviceStatusByCameraGroupId(cameraGroupId, serviceLogger); }, "QueryDeviceStatusByCameraGroupId task", TaskCreationOptions.LongRunning);
                    }
                    long sumUsedBytes = 0;
                    foreach (var entry in cacheEntry.Entry)
                    {
                        sumUsedBytes += entry.UsedSpaceInBytesRaw;
                    }
                    deviceStatusResult.DeviceStatus = cacheEntry.Entry.ToArray();
                    (var item, var unit) = DataUnitUtility.GetCalculatedUnit(sumUsedBytes, new[] { Unit.Bytes, Unit.KB, Unit.MB, Unit.GB }, 999, 1024);
                    deviceStatusResult.TotalUsedSpace = item;
                    deviceStatusResult.TotalUsedSpaceUnit = unit;
                    return deviceStatusResult;
                }
                else
                {
                    serviceLogger.LogToServerLog(string.Format(CultureInfo.InvariantCulture, "DeviceStatus by group, no cache yet for: '{0}'", cameraGroupId), LogType.Information);
                    var deviceOverviewArr = Database.GetDeviceOverviewByGroupId(cameraGroupId);
                    var deviceStatusList = new List<DeviceStatus>();
                    foreach (var deviceOverview in deviceOverviewArr)
                    {
                        var deviceStatus = DeviceOverviewDeviceStatus(deviceOverview);
                        deviceStatusList.Add(deviceStatus);
                    }

                    cacheEntry = new CacheEntry<List<DeviceStatus>>(deviceStatusList);
                    cacheEntry.PendingUpdate = true;
                    DeviceStatusCacheByDevGroupDic[cameraGroupId] = cacheEntry;

                    //start new task to update cache
                    Task.Factory.StartNew((state) => { QueryDeviceStatusByCameraGroupId(cameraGroupId, serviceLogger); }, "QueryDeviceStatusByCameraGroupId task", TaskCreationOptions.LongRunning);

                    deviceStatusResult.DeviceStatus = deviceStatusList.ToArray();
                    deviceStatusResult.TotalUsedSpace = 0;
                    deviceStatusResult.TotalUsedSpaceUnit = Unit.Unknown;
                    return deviceStatusResult;
                }
            }
        }

        /// <summary>
        /// This works the same way as the recorder variant for a single camera id, using the
        /// per-device cache and Database.GetDeviceOverview.
        /// </summary>
        internal static DeviceStatusResult GetDeviceStatusByCameraId(Guid cameraId, IServiceLogger serviceLogger)
        {
            var deviceStatusResult = new DeviceStatusResult();
            lock (DeviceStatusCacheByDeviceDic)
            {
                if (DeviceStatusCacheByDeviceDic.TryGetValue(cameraId, out var cacheEntry))
                {
                    if (!cacheEntry.PendingUpdate && (DateTime.UtcNow - cacheEntry.Timestamp > TimeSpan.FromSeconds(CacheRetention)))
                    {
                        cacheEntry.PendingUpdate = true;
                        //start new task to update cache
                        Task.Factory.StartNew((state) => { QueryDeviceStatusByCameraId(cameraId, serviceLogger); }, "QueryDeviceStatusByCameraId task", TaskCreationOptions.LongRunning);
                    }
                    long sumUsedBytes = 0;
                    foreach (var entry in cacheEntry.Entry)
                    {
                        sumUsedBytes += entry.UsedSpaceInBytesRaw;
                    }
                    deviceStatusResult.DeviceStatus = cacheEntry.Entry.ToArray();
                    (var item, var unit) = DataUnitUtility.GetCalculatedUnit(sumUsedBytes, new[] { Unit.Bytes, Unit.KB, Unit.MB, Unit.GB }, 999, 1024);
                    deviceStatusResult.TotalUsedSpace = item;
                    deviceStatusResult.TotalUsedSpaceUnit = unit;
                    return deviceStatusResult;
                }
                else
                {
                    serviceLogger.LogToServerLog(string.Format(CultureInfo.InvariantCulture, "DeviceStatus by id, no cache yet for: '{0}'", cameraId), LogType.Information);
                    var deviceOverviewArr = Database.GetDeviceOverview(cameraId);
                    var deviceStatusList = new List<DeviceStatus>();
                    foreach (var deviceOverview in deviceOverviewArr)
                    {
                        var deviceStatus = DeviceOverviewDeviceStatus(deviceOverview);
                        deviceStatusList.Add(deviceStatus);
                    }

                    cacheEntry = new CacheEntry<List<DeviceStatus>>(deviceStatusList);
                    cacheEntry.PendingUpdate = true;
                    DeviceStatusCacheByDeviceDic[cameraId] = cacheEntry;

                    //start new task to update cache
                    Task.Factory.StartNew((state) => { QueryDeviceStatusByCameraId(cameraId, serviceLogger); }, "QueryDeviceStatusByCameraId task", TaskCreationOptions.LongRunning);

                    deviceStatusResult.DeviceStatus = deviceStatusList.ToArray();
                    deviceStatusResult.TotalUsedSpace = 0;
                    deviceStatusResult.TotalUsedSpaceUnit = Unit.Unknown;
                    return deviceStatusResult;
                }
            }
        }

        /// <summary>
        /// Builds a placeholder status from one overview row. Identity, host, server and storage
        /// names are copied, while error state, stream formats and used space are set to unknown or
        /// zero until a live query replaces the entry.
        /// </summary>
        private static DeviceStatus DeviceOverviewDeviceStatus(DeviceOverview deviceOverview) =>
            new DeviceStatus(deviceOverview.DeviceId)
            {
                DeviceName = deviceOverview.DeviceName,
                DeviceHostName = deviceOverview.DeviceHostName,
                RecordingServerName = deviceOverview.RecordingServerName,
                RecordingStorageName = deviceOverview.RecordingStorageName,
                ErrorState = ErrorState.StatusUnknown,
                RecorderId = deviceOverview.RecorderId,
                DataCollectorId = deviceOverview.DataCollectorId,
                DefaultLiveStreamFormat = VideoFormat.VideoFormatUnknown,
                RecordingStreamFormat = VideoFormat.VideoFormatUnknown,
                UsedSpace = 0,
                UsedSpaceUnit = Unit.Unknown,
            };

        /// <summary>
        /// Runs on the background task without holding the cache lock, so readers keep getting the
        /// old entry while the database and the recorder status service are queried. The lock is
        /// taken only inside UpdateDeviceStatusCache or ResetUpdateCacheFlag.
        /// </summary>
        private static void QueryDeviceStatusByRecorderId(Guid recorderId, IServiceLogger serviceLogger)
        {
            try
            {
                serviceLogger.LogToServerLog(string.Format(CultureInfo.InvariantCulture, "DeviceStatus by rec, query status for: '{0}'", recorderId), LogType.Debug);
                var deviceOverviewArr = Database.GetDeviceOverviewByRecorderId(recorderId);
                // A security token is requested on every refresh and passed to the recorder status
                // service together with the overview rows.
                var deviceStatusList = RecorderStatusService.GetDeviceStatus(ServerCommandServiceTokenAndUser.GetAppPoolSecurityToken(serviceLogger).Token, deviceOverviewArr, serviceLogger);
                UpdateDeviceStatusCache(recorderId, deviceStatusList, DeviceStatusCacheByRecorderDic, serviceLogger);
            }
            catch (Exception ex)
            {
                serviceLogger.LogToServerLog(ex, "Error occurred while quering device status by recorder id", LogType.Error);
                // Without this reset, PendingUpdate would stay true after a failure, and no later
                // read would ever start another refresh for this recorder.
                ResetUpdateCacheFlag(recorderId, DeviceStatusCacheByRecorderDic, serviceLogger);
            }
        }

        /// <summary>
        /// This is the group counterpart of the recorder query. It writes to, or resets, the group
        /// cache.
        /// </summary>
        private static void QueryDeviceStatusByCameraGroupId(Guid cameraGroupId, IServiceLogger serviceLogger)
        {
            try
            {
                serviceLogger.LogToServerLog(string.Format(CultureInfo.InvariantCulture, "DeviceStatus by group, query status for: '{0}'", cameraGroupId), LogType.Debug);
                var deviceOverviewArr = Database.GetDeviceOverviewByGroupId(cameraGroupId);
                var deviceStatusList = RecorderStatusService.GetDeviceStatus(ServerCommandServiceTokenAndUser.GetAppPoolSecurityToken(serviceLogger).Token, deviceOverviewArr, serviceLogger);
                UpdateDeviceStatusCache(cameraGroupId, deviceStatusList, DeviceStatusCacheByDevGroupDic, serviceLogger);
            }
            catch (Exception ex)
            {
                serviceLogger.LogToServerLog(ex, "Error occurred while quering device status by camera group id", LogType.Error);
                ResetUpdateCacheFlag(cameraGroupId, DeviceStatusCacheByDevGroupDic, serviceLogger);
            }
        }

        /// <summary>
        /// This is the camera counterpart of the recorder query. It writes to, or resets, the
        /// per-device cache.
        /// </summary>
        private static void QueryDeviceStatusByCameraId(Guid cameraId, IServiceLogger serviceLogger)
        {
            try
            {
                serviceLogger.LogToServerLog(string.Format(CultureInfo.CurrentCulture, "DeviceStatus by id, query status for: '{0}'", cameraId), LogType.Debug);
                var deviceOverviewArr = Database.GetDeviceOverview(cameraId);
                var deviceStatusList = RecorderStatusService.GetDeviceStatus(ServerCommandServiceTokenAndUser.GetAppPoolSecurityToken(serviceLogger).Token, deviceOverviewArr, serviceLogger);
                UpdateDeviceStatusCache(cameraId, deviceStatusList, DeviceStatusCacheByDeviceDic, serviceLogger);
            }
            catch (Exception ex)
            {
                serviceLogger.LogToServerLog(ex, "Error occurred while quering device status by camera id", LogType.Error);
                ResetUpdateCacheFlag(cameraId, DeviceStatusCacheByDeviceDic, serviceLogger);
            }
        }

        /// <summary>
        /// Replaces the whole entry with a new CacheEntry holding the live list, so the entry gets
        /// a fresh timestamp. If the key was purged or cleared while the query ran, this re-adds
        /// it. The purge runs first, inside the same lock.
        /// </summary>
        private static void UpdateDeviceStatusCache(Guid key, List<DeviceStatus> deviceStatusList, Dictionary<Guid, CacheEntry<List<DeviceStatus>>> deviceStatusCache, IServiceLogger serviceLogger)
        {
            lock (deviceStatusCache)
            {
                PurgeCache(deviceStatusCache, serviceLogger);
                deviceStatusCache[key] = new CacheEntry<List<DeviceStatus>>(deviceStatusList);
            }
        }

        /// <summary>
        /// After a failed query the placeholder or old list stays in place, but its timestamp is
        /// refreshed. For example, a failure at time T means the next refresh is started only by a
        /// read after T plus 10 seconds, not on the very next read. If the key is already gone,
        /// only the purge runs.
        /// </summary>
        private static void ResetUpdateCacheFlag(Guid key, Dictionary<Guid, CacheEntry<List<DeviceStatus>>> deviceStatusCache, IServiceLogger serviceLogger)
        {
            lock (deviceStatusCache)
            {
                if (deviceStatusCache.TryGetValue(key, out var cacheEntry))
                {
                    cacheEntry.PendingUpdate = false;
                    cacheEntry.UpdateTimestamp();
                }
                PurgeCache(deviceStatusCache, serviceLogger);
            }
        }

        /// <summary>
        /// The caller must already hold the lock on deviceStatusCache. Keys are collected first and
        /// removed afterwards, because removing from a Dictionary while enumerating its Keys throws
        /// InvalidOperationException.
        /// </summary>
        private static void PurgeCache(Dictionary<Guid, CacheEntry<List<DeviceStatus>>> deviceStatusCache, IServiceLogger serviceLogger)
        {
            var itemsToRemove = new List<Guid>();
            foreach (var key in deviceStatusCache.Keys)
            {
                // An entry untouched for more than 100 seconds is dropped. For example, an entry
                // last refreshed 101 seconds ago is removed, and the next read for it takes the
                // miss path and shows placeholders again. Purging happens only when some key in
                // the same dictionary is updated or reset.
                if (DateTime.UtcNow - deviceStatusCache[key].Timestamp > TimeSpan.FromSeconds(100))
                {
                    itemsToRemove.Add(key);
                }
            }
            foreach (var item in itemsToRemove)
            {
                serviceLogger.LogToServerLog(string.Format(CultureInfo.InvariantCulture, "DeviceStatus, purge status for: '{0}'", item), LogType.Debug);
                deviceStatusCache.Remove(item);
            }
        }

        /// <summary>
        /// Each dictionary is cleared under its own lock in turn, so the three are not cleared as
        /// one step. A background query that is still running can re-add its key through
        /// UpdateDeviceStatusCache after the clear.
        /// </summary>
        internal static void ClearAllCache()
        {
            lock (DeviceStatusCacheByRecorderDic)
            {
                DeviceStatusCacheByRecorderDic.Clear();
            }
            lock (DeviceStatusCacheByDevGroupDic)
            {
                DeviceStatusCacheByDevGroupDic.Clear();
            }
            lock (DeviceStatusCacheByDeviceDic)
            {
                DeviceStatusCacheByDeviceDic.Clear();
            }
        }
    }
}
