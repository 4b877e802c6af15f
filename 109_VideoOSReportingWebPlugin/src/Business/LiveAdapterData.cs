/*
 * Serves live figures for a host's network adapters through a LiveDataCache keyed by host name.
 * The first request for a host fills the entry from the stored adapter overview for the recorder
 * and starts a background counter query. Later requests get the cached snapshot at once, and a new
 * query starts only after the entry goes stale. The query reads the sent, received and bandwidth
 * counters of each returned adapter instance and groups them per instance. It scales them into
 * display units and writes them back to the cache, or flags the entry as errored on failure. A
 * lazily created token cache for the datacollector scope is also exposed.
 */
using System;
using System.Collections.Generic;
using VideoOS.Utilities.Cryptography;
using VideoOS.IdentityServer.Common;
using VideoOS.IdentityServer.Common.Handlers;
using VideoOS.Reporting.Web.Plugin.Settings;
using VideoOS.Reporting.Web.Plugin.Communication;
using VideoOS.Reporting.Web.Plugin.Base;
using VideoOS.Reporting.Web.Plugin.Business.Model;
using VideoOS.Reporting.Web.Plugin.Live;
using VideoOS.WebService.Common.DataCollectorService;
using VideoOS.WebService.Common.SecurityService;

namespace VideoOS.Reporting.Web.Plugin.Business
{
    public static class LiveAdapterData
    {
        private const string AdapterCategoryName = "Network Interface";
        private const string AdapterSentCounterName = "Bytes Sent/sec";
        private const string AdapterReceivedCounterName = "Bytes Received/sec";
        private const string AdapterBandwidthCounterName = "Current Bandwidth";

        /// <summary>
        /// Marked volatile so the unlocked null check in the getter reads the latest published
        /// reference.
        /// </summary>
        private static volatile TokenCache _tokenCache = null;
        private static readonly object _locker = new object();
        /// <summary>
        /// Shared by all requests and keyed by host name. Each entry holds that host's adapters,
        /// keyed by adapter instance name. The field is not readonly so ClearCache can swap it.
        /// </summary>
        private static LiveDataCache<string, AdapterResultHost> _liveDataAdapterHostCache = new LiveDataCache<string, AdapterResultHost>();

        public static TokenCache DataCollectorTokenCache
        {
            get
            {
                // Double-checked locking. The outer test skips the lock once the cache exists, and
                // the inner test stops two racing threads from each building a cache.
                if (_tokenCache == null)
                {
                    lock (_locker)
                    {
                        if (_tokenCache == null)
                        {
                            // Get the secret
                            using (var secretHandler = new SecretHandler(new FileSecretProvider(ConfigSettings.ServerLogFolder, "idp.tmp", "idp.sec")))
                            {
                                secretHandler.EnsureUserEncryptedSecret();
                                var secret = new string(secretHandler.ReadSecret());
                                var tokenCache = new TokenCache(new IdentityServerTokenHandler(new IdentityServerClientSettings(ConfigSettings.AuthorizationServerUri, ConfigSettings.ClientRegistrationId.ToString(), "client_credentials"), "datacollector", secret));
                                // The cache is started before it is published in the field, so no
                                // caller gets a cache that has not been started.
                                tokenCache.Start();
                                _tokenCache = tokenCache;
                            }
                        }
                    }
                }

                return _tokenCache;
            }
        }

        //only used for unit tests
        internal static void ClearCache()
        {
            // Replaces the whole cache instead of clearing it, so the next request for any host
            // goes through the first-time database path again.
            _liveDataAdapterHostCache = new LiveDataCache<string, AdapterResultHost>();
        }

        /// <summary>
        /// Never waits for the counter query. It returns whatever the cache holds now: on the first
        /// call that is the database snapshot, and afterwards it is the last counter result. An
        /// errored entry still carries its earlier adapters.
        /// </summary>
        internal static LiveDataAdapterResult[] GetAdaptersLiveData(Guid recorderId, string hostname, IServiceLogger serviceLogger)
        {
            var queryFunc = new LiveDataCache<string, AdapterResultHost>.QueryCounterValue(QueryAdapterCounters);
            var value = _liveDataAdapterHostCache.GetValue(hostname, queryFunc, QueryDatabase, recorderId, serviceLogger);

            var adaptersLiveData = new List<LiveDataAdapterResult>();
            // The null check covers an entry built without a value; such an entry yields an empty
            // array.
            if (value.Entry != null)
            {
                adaptersLiveData.AddRange(value.Entry.Values);
            }

            return adaptersLiveData.ToArray();
        }

        /// <summary>
        /// Fills a host's first cache entry from the stored overview. A null overview gives an
        /// empty dictionary, not null. A repeated adapter name in the overview makes Add throw.
        /// </summary>
        private static AdapterResultHost QueryDatabase(Guid recorderId)
        {
            var adapterOverview = Database.AdapterOverview(recorderId);
            var adapterResultHost = new AdapterResultHost();
            if (adapterOverview != null)
            {
                foreach (var adapterOverviewItem in adapterOverview)
                {
                    adapterResultHost.Add(adapterOverviewItem.AdapterName, LiveDataAdapterResult.Convert(adapterOverviewItem));
                }
            }
            return adapterResultHost;
        }

        /// <summary>
        /// Runs on the background task started by the cache. On success it replaces the host's
        /// entry with a new one, which clears PendingUpdate and stamps the current time. On any
        /// failure it logs only the status detail for gRPC errors, or the full exception otherwise.
        /// It then calls ResetPendingUpdate, so the entry is flagged as errored and another query
        /// can start once the entry lifetime has passed again.
        /// </summary>
        private static void QueryAdapterCounters(string hostname, IServiceLogger serviceLogger, params string[] args)
        {
            try
            {
                serviceLogger.LogToServerLog($"LiveAdapterData, query counters for: '{hostname}'", LogType.Debug);
                // Requests three counters of the network interface category on the host. Each
                // returned value carries its adapter instance name.
                var adapterCounter = GetAdapterCounterAdapterResultHost(LiveDataAgent.GetPerformanceCounterValues(
                    hostname, AdapterCategoryName,
                    new[]
                    {
                        AdapterSentCounterName, AdapterReceivedCounterName, AdapterBandwidthCounterName
                    }));
                _liveDataAdapterHostCache.UpdateCache(hostname, adapterCounter);
            }
            catch (Exception e)
            {
                var message = $"Error occurred while querying adapter performance counters for '{hostname}'";
                if (e is Grpc.Core.RpcException rpcEx)
                {
                    serviceLogger.LogToServerLog($"{message}: {rpcEx.Status.Detail}", LogType.Error);
                }
                else
                {
                    serviceLogger.LogToServerLog(e, null, LogType.Error);
                }
                _liveDataAdapterHostCache.ResetPendingUpdate(hostname);
            }
        }

        /// <summary>
        /// Sorts the given list in place, by instance name and ignoring case, which fixes the order
        /// in which adapters are grouped and added.
        /// </summary>
        private static AdapterResultHost GetAdapterCounterAdapterResultHost(List<PerformanceCounterValue> counterValues)
        {
            //sort accoding to name of adapter
            counterValues.Sort(delegate (PerformanceCounterValue x,
                PerformanceCounterValue y)
            {
                return string.Compare(x.InstanceName, y.InstanceName, StringComparison.OrdinalIgnoreCase);
            });

            //loop counters and store values for each adapter
            var interfaceNamesDict = new Dictionary<string, Dictionary<string, float>>();
            foreach (var performanceCounterValue in counterValues)
            {
                Dictionary<string, float> values;
                // Groups values per instance. A second value for the same counter within one
                // instance makes Add throw, and the caller's catch turns that into an errored
                // entry.
                if (!interfaceNamesDict.TryGetValue(performanceCounterValue.InstanceName, out values))
                {
                    values = new Dictionary<string, float>();
                    interfaceNamesDict.Add(performanceCounterValue.InstanceName, values);
                }
                values.Add(performanceCounterValue.CounterName, performanceCounterValue.CalculatedValue);
            }

            //convert each adapter dictionary to LiveDataAdapterResult
            var adapterResultHost = new AdapterResultHost();
            foreach (var dict in interfaceNamesDict)
            {
                var value = new LiveDataAdapterResult();
                float sentSec, receivedSec, currentBandwidth;
                // A counter missing for an adapter leaves its variable at 0, so the sums and
                // checks below still work.
                dict.Value.TryGetValue(AdapterSentCounterName, out sentSec);
                dict.Value.TryGetValue(AdapterReceivedCounterName, out receivedSec);
                dict.Value.TryGetValue(AdapterBandwidthCounterName, out currentBandwidth);
                var total = sentSec + receivedSec;
                // Bytes per second times 8 gives bits per second, taken as a percentage of the
                // bandwidth, which is scaled with bit units below. Example: 1,250,000 B/s total on
                // 100,000,000 gives 1,250,000 × 8 × 100 / 100,000,000 = 10.
                var utilization = currentBandwidth != 0f ? total * 8 * 100 / currentBandwidth : 0f;

                value.InstanceName = dict.Key;
                var bytesUnits = new[] { Unit.BytesSec, Unit.KBSec, Unit.MBSec };
                var bitsUnits = new[] { Unit.bps, Unit.Kbps, Unit.Mbps, Unit.Gbps };
                // Each byte rate becomes a value plus a unit from the byte-unit list, with 999 and
                // 1024 as arguments; the bandwidth call below passes 1000 and the bit-unit list
                // instead.
                var (calculatedUnit, unit) = DataUnitUtility.GetCalculatedUnit(sentSec, bytesUnits, 999, 1024);
                value.SentSec = calculatedUnit;
                value.SentSecUnit = unit;
                (calculatedUnit, unit) = DataUnitUtility.GetCalculatedUnit(receivedSec, bytesUnits, 999, 1024);
                value.ReceivedSec = calculatedUnit;
                value.ReceivedSecUnit = unit;
                (calculatedUnit, unit) = DataUnitUtility.GetCalculatedUnit(total, bytesUnits, 999, 1024);
                value.Total = calculatedUnit;
                value.TotalUnit = unit;
                // With no bandwidth reported, bandwidth and utilization show 0 with an unknown
                // unit instead of dividing by zero.
                if (currentBandwidth == 0f)
                {
                    value.Utilization = 0f;
                    value.UtilizationUnit = Unit.Unknown;
                    value.CurrentBandwidth = 0f;
                    value.CurrentBandwidthUnit = Unit.Unknown;
                }
                else
                {
                    (calculatedUnit, unit) = DataUnitUtility.GetCalculatedUnit(currentBandwidth, bitsUnits, 999, 1000);//treated as a net unit every 1000
                    utilization = currentBandwidth != 0f ? total * 8 * 100 / currentBandwidth : 0f;
                    value.Utilization = utilization;
                    value.UtilizationUnit = Unit.Percent;
                    value.CurrentBandwidth = calculatedUnit;
                    value.CurrentBandwidthUnit = unit;
                }

                //merge and add to result
                adapterResultHost.Add(value.InstanceName, value);
            }
            return adapterResultHost;
        }

        /// <summary>
        /// Adapter results of one host, keyed by adapter instance name.
        /// </summary>
        private class AdapterResultHost : Dictionary<string,LiveDataAdapterResult>
        {}
    }
}
