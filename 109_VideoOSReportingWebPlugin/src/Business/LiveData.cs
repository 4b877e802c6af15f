/*
 * Returns the latest sample of one performance counter, identified by host, category, counter and
 * instance. The value comes from a LiveDataCache that refreshes it on a background task. Alongside
 * it, a per-counter maximum starts at the caller's default and only rises, rounded up to a whole
 * number.
 */
using System;
using System.Collections.Generic;
using VideoOS.Reporting.Web.Plugin.Base;
using VideoOS.Reporting.Web.Plugin.Communication;

namespace VideoOS.Reporting.Web.Plugin.Business
{
    internal class LiveData
    {
        /// <summary>
        /// Highest value seen per counter key, shared by all callers and guarded by locking on the
        /// dictionary itself.
        /// </summary>
        private static Dictionary<Tuple<string, string, string, string>, int> _maxValue = new Dictionary<Tuple<string, string, string, string>, int>();
        private static LiveDataCache<Tuple<string, string, string, string>, float> _liveDataCache = new LiveDataCache<Tuple<string, string, string, string>, float>();

        //only used for unit tests
        internal static void ResetCache()
        {
            _maxValue = new Dictionary<Tuple<string, string, string, string>, int>();
            _liveDataCache = new LiveDataCache<Tuple<string, string, string, string>, float>();
        }

        internal static LiveDataResult GetPerformanceCounterSample(string hostName, string categoryName, string counterName, string instanceName, int defaultMaxValue, IServiceLogger serviceLogger)
        {
            var result = new LiveDataResult();
            var key = new Tuple<string, string, string, string>(hostName, categoryName, counterName, instanceName);

            // Only the first call for a key sets the starting maximum; later defaults for the same
            // key are ignored.
            lock (_maxValue)
            {
                if (!_maxValue.ContainsKey(key))
                {
                    _maxValue.Add(key, defaultMaxValue);
                }
            }
            var queryFunc = new LiveDataCache<Tuple<string, string, string, string>, float>.QueryCounterValue(QueryPerformanceCounter);
            var value = _liveDataCache.GetValue(key, queryFunc, serviceLogger);

            // An errored or empty entry returns at once with just that flag set, leaving Value and
            // MaxValue at 0.
            if (!value.Error)
            {
                if (!value.Empty)
                {
                    result.Value = value.Entry;
                }
                else
                {
                    result.Empty = true;
                    return result;
                }
            }
            else
            {
                result.Error = true;
                return result;
            }
            var val = value.Entry;

            result.Error = false;
            lock (_maxValue)
            {
                // Raises the peak, rounded up. Example: with a default of 100, a sample of 123.4
                // makes the maximum 124.
                if (val > _maxValue[key])
                {
                    _maxValue[key] = (int)Math.Ceiling(val);
                }

                result.MaxValue = _maxValue[key];
            }
            return result;
        }

        /// <summary>
        /// Background query started by the cache. Success stores the new value; failure logs the
        /// error and flags the entry as errored, so it is retried after the entry lifetime.
        /// </summary>
        private static void QueryPerformanceCounter(Tuple<string, string, string, string> key, IServiceLogger serviceLogger, params string[] args)
        {
            try
            {
                serviceLogger.LogToServerLog($"LiveData, query counter: '{key.Item1}/{key.Item2}/{key.Item3}/{key.Item4}'", LogType.Debug);
                var value = LiveDataAgent.GetPerformanceCounterInstanceValue(key.Item1, key.Item2, key.Item3, key.Item4);
                _liveDataCache.UpdateCache(key, value);
            }
            catch (Exception e)
            {
                var message = $"Error occurred while querying performance counter '{key.Item1}/{key.Item2}/{key.Item3}/{key.Item4}'";
                if (e is Grpc.Core.RpcException rpcEx)
                {
                    serviceLogger.LogToServerLog($"{message}: {rpcEx.Status.Detail}", LogType.Error);
                }
                else
                {
                    serviceLogger.LogToServerLog(e, null, LogType.Error);
                }
                _liveDataCache.ResetPendingUpdate(key);
            }
        }
    }
}
