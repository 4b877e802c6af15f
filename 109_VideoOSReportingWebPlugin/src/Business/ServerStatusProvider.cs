/*
 * Serves recorder and failover statuses from two static caches keyed by id, refreshing them with
 * background tasks. A read returns what is cached, or an unknown placeholder. If the entry is
 * missing, or is older than CacheRetention seconds with no query in flight, the read marks it
 * pending and starts a long-running task. That task queries the service, then under the same
 * dictionary lock drops entries older than ten times the retention and stores the result. Each
 * dictionary is locked on itself for every access.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.ServiceModel;
using System.Threading.Tasks;
using VideoOS.Reporting.Web.Plugin.Base;
using VideoOS.Reporting.Web.Plugin.Business.Model;
using VideoOS.Reporting.Web.Plugin.Communication;

namespace VideoOS.Reporting.Web.Plugin.Business
{
    internal class ServerStatusProvider
    {
        #region Cache dictionary objects
        
        /// <summary>
        /// Recorder statuses per recorder id, read and written only inside
        /// lock(RecorderStatusCacheDic), which PurgeCache relies on.
        /// </summary>
        private static Dictionary<Guid, CacheEntry<RecorderStatus>> RecorderStatusCacheDic =
            new Dictionary<Guid, CacheEntry<RecorderStatus>>();

        private static Dictionary<Guid, CacheEntry<FailoverStatus>> FailoverStatusCacheDic =
            new Dictionary<Guid, CacheEntry<FailoverStatus>>();

        #endregion

        /// <summary>
        /// Entries older than this are refreshed on their next read. Entries older than ten times
        /// this, or 100 s, are purged when a query finishes.
        /// </summary>
        private const int CacheRetention = 10; // seconds

        internal static RecorderStatus GetRecorderStatus(Guid recorderId, IServiceLogger serviceLogger)
        {
            CacheEntry<RecorderStatus> cache = null;
            // Cached values are copied into this new object so callers cannot change the cached
            // instance. When no entry exists, this object is returned with Unknown still true.
            RecorderStatus status = new RecorderStatus();
            
            lock (RecorderStatusCacheDic)
            {
                if (RecorderStatusCacheDic.TryGetValue(recorderId, out cache))
                {
                    status.AttachState = cache.Entry.AttachState;
                    status.ConnectionState = cache.Entry.ConnectionState;
                    status.ServerUnavailable = cache.Entry.ServerUnavailable;
                    status.Unknown = cache.Entry.Unknown;

                    // PendingUpdate stops a second query for the same recorder while one is
                    // running. Example: for an entry stored at t=0, a read at t=5 returns it with
                    // no query, and a read at t=12 returns the old values but starts a refresh.
                    if ( ! cache.PendingUpdate && (DateTime.UtcNow - cache.Timestamp) > TimeSpan.FromSeconds(CacheRetention))
                    {
                        cache.PendingUpdate = true;
                        // The call does not wait for the task, so the refreshed status appears
                        // only on a later read. The state string only names the task, and the
                        // lambda ignores it.
                        Task.Factory.StartNew(state => QueryRecorderStatus(recorderId, serviceLogger), "QueryRecorderStatus task", TaskCreationOptions.LongRunning);
                    }
                }
                else
                {
                    serviceLogger.LogToServerLog(string.Format(CultureInfo.InvariantCulture, "ServerStatus, no cache yet for recorder: '{0}'", recorderId), LogType.Information);
                    // A pending placeholder is stored first so that concurrent readers of the same
                    // recorder do not each start a query.
                    RecorderStatusCacheDic[recorderId] = new CacheEntry<RecorderStatus>(new RecorderStatus());
                    RecorderStatusCacheDic[recorderId].PendingUpdate = true;
                    Task.Factory.StartNew(state => QueryRecorderStatus(recorderId, serviceLogger), "QueryRecorderStatus task", TaskCreationOptions.LongRunning);
                }
            }

            return status;
        }

        internal static FailoverStatus GetFailoverStatus(Guid serverId, string hostName, IServiceLogger serviceLogger)
        {
            CacheEntry<FailoverStatus> cache = null;
            // This value is returned when no entry was cached and the first query does not finish
            // within the wait below.
            FailoverStatus failoverStatus = FailoverStatus.StatusUnknown;
            Task queryTask = null;

            lock (FailoverStatusCacheDic)
            {
                if (FailoverStatusCacheDic.TryGetValue(serverId, out cache))
                {
                    failoverStatus = cache.Entry.Clone();

                    if (!cache.PendingUpdate && (DateTime.UtcNow - cache.Timestamp) > TimeSpan.FromSeconds(CacheRetention))
                    {
                        cache.PendingUpdate = true;
                        queryTask = Task.Factory.StartNew(state => QueryFailoverStatus(hostName, serverId, serviceLogger), "QueryFailoverStatus task", TaskCreationOptions.LongRunning);
                    }
                }
                else
                {
                    serviceLogger.LogToServerLog(string.Format(CultureInfo.InvariantCulture, "ServerStatus, no cache yet for failover: '{0}'", hostName), LogType.Information);
                    FailoverStatusCacheDic[serverId] = new CacheEntry<FailoverStatus>(FailoverStatus.StatusUnknown);
                    FailoverStatusCacheDic[serverId].PendingUpdate = true;
                    queryTask = Task.Factory.StartNew(state => QueryFailoverStatus(hostName, serverId, serviceLogger), "QueryFailoverStatus task", TaskCreationOptions.LongRunning);
                }
            }

            // Unlike the recorder path, this waits up to one second, outside the lock, for a query
            // it started. If the query finishes in time, the stored result is read back, so even a
            // first call can get a real status. Waiting outside the lock lets the task take the
            // lock to store its result.
            if (queryTask != null && queryTask.Wait(TimeSpan.FromSeconds(1)))
            {
                lock (FailoverStatusCacheDic)
                {
                    if (FailoverStatusCacheDic.TryGetValue(serverId, out cache))
                    {
                        failoverStatus = cache.Entry.Clone();
                    }
                }
            }

            return failoverStatus;
        }

        private static void QueryRecorderStatus(Guid recorderId, IServiceLogger serviceLogger)
        {
            try
            {
                serviceLogger.LogToServerLog(string.Format(CultureInfo.InvariantCulture, "ServerStatus, query recorder status: '{0}'", recorderId), LogType.Debug);
                // The address comes from the database and the token from the application pool's
                // security token. Any failure here goes to the catch below.
                string recorderAddress = Database.GetRecordingServerWebAddress(recorderId);
                RecorderStatus res = RecorderStatusService.GetRecorderStatus(ServerCommandServiceTokenAndUser.GetAppPoolSecurityToken(serviceLogger).Token,
                                                                     recorderAddress, serviceLogger);
                lock (RecorderStatusCacheDic)
                {
                    // The purge runs before the insert, so this recorder's new entry is stored
                    // even if its old one had passed the purge age.
                    PurgeCache(serviceLogger);
                    RecorderStatusCacheDic[recorderId] = new CacheEntry<RecorderStatus>(res);
                }
            }
            catch (Exception ex)
            {
                serviceLogger.LogToServerLog(ex, "Exception occurred while quering recorder status: " + ex.ToString(), LogType.Error);
                lock (RecorderStatusCacheDic)
                {
                    CacheEntry<RecorderStatus> cache = null;
                    if (RecorderStatusCacheDic.TryGetValue(recorderId, out cache))
                    {
                        // Clearing the flag lets a later read start another query. If it stayed
                        // set, every later read would skip the refresh.
                        cache.PendingUpdate = false;
                        cache.UpdateTimestamp();
                    }

                    PurgeCache(serviceLogger);
                }
            }
        }

        private static void QueryFailoverStatus(string serverName, Guid serverId, IServiceLogger serviceLogger)
        {
            try
            {
                FailoverStatus failoverStatus = null;
                try
                {
                    serviceLogger.LogToServerLog(string.Format(CultureInfo.InvariantCulture, "ServerStatus, query failover status: '{0}'", serverName), LogType.Debug);
                    failoverStatus = FailoverWebService.GetFailoverStatus(serverName);
                }
                catch (Exception ex)
                {
                    // A failed call is cached as StatusServerUnavailable rather than left unknown,
                    // so readers can tell an unreachable failover service from one that has not
                    // been queried yet.
                    failoverStatus = FailoverStatus.StatusServerUnavailable;
                    // A missing endpoint is logged with its message only, while other exceptions
                    // are logged with the full exception.
                    if (ex is EndpointNotFoundException)
                    {
                        serviceLogger.LogToServerLog(string.Format(CultureInfo.InvariantCulture, "GetFailoverStatus for '{0}' failed: {1}", serverName, ex.Message), LogType.Error);
                    }
                    else
                    {
                        serviceLogger.LogToServerLog(ex, null, LogType.Error);
                    }
                }
                
                lock (FailoverStatusCacheDic)
                {
                    // This applies the PurgeCache rule to the failover cache. Keys are collected
                    // first, because removing from a Dictionary while enumerating its Keys throws
                    // InvalidOperationException. The current server's entry is stored after the
                    // purge.
                    List<Guid> expiredList = new List<Guid>();
                    foreach (var key in FailoverStatusCacheDic.Keys)
                    {
                        if (DateTime.UtcNow - FailoverStatusCacheDic[key].Timestamp >
                            TimeSpan.FromSeconds(CacheRetention * 10))
                        {
                            expiredList.Add(key);
                        }
                    }

                    foreach (var expired in expiredList)
                    {
                        FailoverStatusCacheDic.Remove(expired);
                    }
                    
                    FailoverStatusCacheDic[serverId] = new CacheEntry<FailoverStatus>(failoverStatus);
                }
            }
            catch (Exception ex)
            {
                serviceLogger.LogToServerLog(ex, "Error occurred while quering failover status", LogType.Error);
                lock (FailoverStatusCacheDic)
                {
                    CacheEntry<FailoverStatus> cache = null;
                    if (FailoverStatusCacheDic.TryGetValue(serverId, out cache))
                    {
                        // Only the pending flag is cleared and the timestamp stays as it was, so
                        // if the entry is already stale, the next read starts a new query at once.
                        cache.PendingUpdate = false;
                    }
                }
            }
        }

        /// <summary>
        /// Callers must hold the RecorderStatusCacheDic lock, because this method reads and removes
        /// entries without locking. Example: with CacheRetention at 10, an entry stamped 120 s ago
        /// is removed, while one stamped 90 s ago stays.
        /// </summary>
        private static void PurgeCache(IServiceLogger serviceLogger)
        {
            List<Guid> expiredList = new List<Guid>();
            foreach (var key in RecorderStatusCacheDic.Keys)
            {
                if ((DateTime.UtcNow - RecorderStatusCacheDic[key].Timestamp) > TimeSpan.FromSeconds(CacheRetention * 10))
                {
                    expiredList.Add(key);
                }
            }

            foreach (var expired in expiredList)
            {
                serviceLogger.LogToServerLog(string.Format(CultureInfo.InvariantCulture, "ServerStatus, purge cache for: '{0}'", expired), LogType.Debug);
                RecorderStatusCacheDic.Remove(expired);
            }
        }
    }
}
