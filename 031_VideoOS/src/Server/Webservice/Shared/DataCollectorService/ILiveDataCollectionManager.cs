using System;
using System.Threading.Tasks;
using VideoOS.WebService.Common.DataCollectorService;

namespace VideoOS.Server.Webservice.Shared.DataCollectorService
{
    /// <summary>
    /// Work with data from the Data Collector 
    /// </summary>
    public interface ILiveDataCollectionManager : IDisposable
    {
        /// <summary>
        /// Task-returning so callers can await the collector's identifier instead of blocking on
        /// the remote call.
        /// </summary>
        Task<int> GetDataCollectorId();

        string[] GetPerformanceCategories();

        PerformanceCounterValue[] GetPerformanceCounterValues(
            string categoryName,
            string counterName,
            string instanceName,
            int sampleFrequency);

        /// <summary>
        /// Takes an array so several rule updates are sent in one call rather than one call per
        /// rule.
        /// </summary>
        void PostUpdatedCounterStateRuleConfigurations(CounterStateRulesConfigurationUpdate[] ruleConfigUpdates);

        /// <summary>
        /// Determines whether this instance is alive.
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance is alive; otherwise, <c>false</c>.
        /// </returns>
        Task<bool> IsAlive();
    }
}
