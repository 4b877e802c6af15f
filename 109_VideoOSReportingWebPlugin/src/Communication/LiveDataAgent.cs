/*
 * Fetches performance counter readings from a host's live data collector service. Each call opens
 * its own service instance from LiveDataCollectionManagerFactory with the configured secure flag
 * and shared token cache, queries at the configured sample frequency, and disposes the instance
 * when the using block ends.
 */
using System;
using System.Collections.Generic;
using VideoOS.Reporting.Web.Plugin.Business;
using VideoOS.Reporting.Web.Plugin.Settings;
using VideoOS.Server.Webservice.Shared.DataCollectorService;
using VideoOS.WebService.Common.DataCollectorService;

namespace VideoOS.Reporting.Web.Plugin.Communication
{
    internal class LiveDataAgent
    {
        /// <summary>
        /// One service instance serves every counter name in the array, and the results are
        /// appended in array order. An empty array opens the service and returns an empty list.
        /// </summary>
        public static List<PerformanceCounterValue> GetPerformanceCounterValues(string hostName, string categoryName, string[] counterNames)
        {
            if (counterNames == null)
            {
                throw new ArgumentNullException(nameof(counterNames));
            }
            var ret = new List<PerformanceCounterValue>();
            using (ILiveDataCollectionManager liveDCService = LiveDataCollectionManagerFactory.CreateInstance(hostName, ConfigSettings.Secure, LiveAdapterData.DataCollectorTokenCache))
            {
                foreach (string counterName in counterNames)
                {
                    // An empty instance name is passed here, unlike the single-instance method
                    // below, which passes the caller's instance name.
                    var data = liveDCService.GetPerformanceCounterValues(categoryName, counterName, string.Empty, ConfigSettings.DataCollectorSampleFrequenceInSec);
                    ret.AddRange(data);
                }
            }
            return ret;
        }

        public static float GetPerformanceCounterInstanceValue(string hostName, string categoryName, string counterName, string instanceName)
        {
            using (ILiveDataCollectionManager liveDCService =
                LiveDataCollectionManagerFactory.CreateInstance(hostName, ConfigSettings.Secure, LiveAdapterData.DataCollectorTokenCache))
            {
                var ret = liveDCService.GetPerformanceCounterValues(categoryName, counterName, instanceName, ConfigSettings.DataCollectorSampleFrequenceInSec);
                // Only the first returned value is used. An empty result makes the indexer throw.
                return ret[0].CalculatedValue;
            }
        }
    }
}
