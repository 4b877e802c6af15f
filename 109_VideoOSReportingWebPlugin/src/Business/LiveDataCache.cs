/*
 * Keeps one entry per key and never makes a reader wait for a query. GetValue returns a snapshot
 * copy at once. When the key is new or its entry is older than the configured lifetime, it also
 * starts a long-running task that calls the supplied query delegate. The query delegates in this
 * program end by calling UpdateCache with the new value or ResetPendingUpdate on failure, and
 * either one clears the pending flag. Entries older than ten lifetimes are dropped whenever a
 * result is written back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using VideoOS.Reporting.Web.Plugin.Communication;
using VideoOS.Reporting.Web.Plugin.Settings;
using VideoOS.Utilities;
using System.Threading.Tasks;
using VideoOS.Reporting.Web.Plugin.Base;

namespace VideoOS.Reporting.Web.Plugin.Business
{
    /// <summary>
    /// class contains a dictionary used as cache for live data values
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    internal class LiveDataCache<TKey, TValue>
    {
        /// <summary>
        /// Also serves as the lock object for every member, so all reads and writes of entries are
        /// serialized.
        /// </summary>
        private Dictionary<TKey, CacheEntry<TValue>> _liveDataCache = new Dictionary<TKey, CacheEntry<TValue>>();

        internal CacheEntry<TValue> GetValue(TKey key, QueryCounterValue queryCounterValue, IServiceLogger serviceLogger, params string[] queryArgs)
        {
            lock (_liveDataCache)
            {
                if (_liveDataCache.TryGetValue(key, out var value))
                {
                    var copy = value.Copy(value.Entry);
                    // While a query is pending, no second one starts, whatever the entry's age.
                    // Example with a 5 s lifetime: an entry 3 s old is just returned, while one 7
                    // s old is returned and also triggers a refresh.
                    if (value.PendingUpdate || DateTime.UtcNow - value.Timestamp <= TimeSpan.FromSeconds(ConfigSettings.LiveDataCacheEntryLifetimeInSec))
                    {
                        return copy;
                    }

                    // Set under the lock before the task starts, so concurrent readers see it and
                    // do not start duplicate queries.
                    value.PendingUpdate = true;
                    Task.Factory.StartNew(delegate (object state)
                    {
                        Debug.Assert(queryCounterValue != null, nameof(queryCounterValue) + " != null");
                        queryCounterValue.Invoke(key, serviceLogger, queryArgs);
                    }, "QueryPerformanceCounter task", TaskCreationOptions.LongRunning);
                    return copy;
                }
                serviceLogger.LogToServerLog($"LiveDataCache, no cache yet for: '{key}'", LogType.Information);
                // A new key first gets an empty entry, so the caller sees Empty until the query
                // result arrives.
                value = new CacheEntry<TValue>();
                value.PendingUpdate = true;
                _liveDataCache[key] = value;
                var copy2 = value.Copy(value.Entry);
                Task.Factory.StartNew(delegate (object state)
                {
                    Debug.Assert(queryCounterValue != null, nameof(queryCounterValue) + " != null");
                    queryCounterValue.Invoke(key, serviceLogger, queryArgs);
                }, "QueryPerformanceCounter task", TaskCreationOptions.LongRunning);
                return copy2;
            }
        }

        /// <summary>
        /// Like the other overload, but a new key is filled by calling databaseAccess with
        /// recorderId. That call runs synchronously under the lock, so the first answer already
        /// holds stored values and is not marked empty.
        /// </summary>
        internal CacheEntry<TValue> GetValue(TKey key, QueryCounterValue queryCounterValue, Func<Guid,TValue> databaseAccess, Guid recorderId, IServiceLogger serviceLogger, params string[] queryArgs)
        {
            lock (_liveDataCache)
            {
                if (_liveDataCache.TryGetValue(key, out var value))
                {
                    var copy = value.Copy(value.Entry);
                    if (value.PendingUpdate || DateTime.UtcNow - value.Timestamp <= TimeSpan.FromSeconds(ConfigSettings.LiveDataCacheEntryLifetimeInSec))
                    {
                        return copy;
                    }

                    value.PendingUpdate = true;
                    Task.Factory.StartNew(delegate (object state)
                    {
                        Debug.Assert(queryCounterValue != null, nameof(queryCounterValue) + " != null");
                        queryCounterValue.Invoke(key, serviceLogger, queryArgs);
                    }, "QueryPerformanceCounter task", TaskCreationOptions.LongRunning);
                    return copy;
                }
                serviceLogger.LogToServerLog($"LiveDataCache, no cache yet for: '{key}'", LogType.Information);
                value = new CacheEntry<TValue>(databaseAccess.Invoke(recorderId));
                value.PendingUpdate = true;
                _liveDataCache[key] = value;
                var copy2 = value.Copy(value.Entry);
                Task.Factory.StartNew(delegate (object state)
                {
                    Debug.Assert(queryCounterValue != null, nameof(queryCounterValue) + " != null");
                    queryCounterValue.Invoke(key, serviceLogger, queryArgs);
                }, "QueryPerformanceCounter task", TaskCreationOptions.LongRunning);
                return copy2;
            }
        }

        /// <summary>
        /// Replaces the entry with a new one stamped now, with PendingUpdate and Error false.
        /// Purging runs before the insert, so the new entry is never removed here.
        /// </summary>
        internal void UpdateCache(TKey key, TValue value)
        {
            lock (_liveDataCache)
            {
                PurgeCache();
                _liveDataCache[key] = new CacheEntry<TValue>(value);
            }
        }

        /// <summary>
        /// Keeps the earlier value but flags it as errored. Refreshing the timestamp holds off the
        /// next query for one lifetime. A key already purged stays absent.
        /// </summary>
        internal void ResetPendingUpdate(TKey key)
        {
            lock (_liveDataCache)
            {
                if (_liveDataCache.TryGetValue(key, out var value))
                {
                    value.PendingUpdate = false;
                    value.Error = true;
                    value.UpdateTimestamp();
                }
                PurgeCache();
            }
        }

        private void PurgeCache()
        {
            var toRemove = new List<TKey>();
            foreach (var key in _liveDataCache.Keys)
            {
                // Drops entries not written for more than ten lifetimes, for example 50 s with a 5
                // s lifetime.
                if (DateTime.UtcNow - _liveDataCache[key].Timestamp > TimeSpan.FromSeconds(ConfigSettings.LiveDataCacheEntryLifetimeInSec * 10))
                {
                    toRemove.Add(key);
                }
            }

            foreach (var remove in toRemove)
            {
                _liveDataCache.Remove(remove);
            }
        }

        /// <summary>
        /// Signature of the query delegate; args receives the queryArgs given to GetValue.
        /// </summary>
        public delegate void QueryCounterValue(TKey key, IServiceLogger logger, params string[] args);
    }
}
