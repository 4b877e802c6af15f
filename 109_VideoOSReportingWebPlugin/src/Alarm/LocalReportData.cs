/*
 * Wraps one report returned by the event server together with the parameters that produced it, and
 * indexes the report's results for lookup. The constructor builds both indexes once: date-time
 * results by Id, and double results by step size and then Id. AlarmDataLayer caches one instance
 * per session and converts its results into the plugin's data model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VideoOS.Reporting.Web.Plugin.ServiceClients.Intercommunication;

namespace VideoOS.Reporting.Web.Plugin.Alarm
{
    internal class LocalReportData
    {
        private IntercommunicationReport _report;
        private Dictionary<Guid, IntercommunicationReportDateTimeResult> _reportDateTimeResults;
        private Dictionary<int, Dictionary<Guid, IntercommunicationReportDoubleResult>> _reportDoubleResults;
        private AlarmDataParameters _parameters;

        public LocalReportData(IntercommunicationReport report, AlarmDataParameters parameters)
        {
            _report = report;
            // Empty indexes are created first, so lookups return null instead of failing when the
            // report or its arrays are null.
            _reportDateTimeResults = new Dictionary<Guid, IntercommunicationReportDateTimeResult>();
            _reportDoubleResults = new Dictionary<int, Dictionary<Guid, IntercommunicationReportDoubleResult>>();

            if (report != null)
            {
                if (report.DateTimeResults != null)
                {
                    // ToDictionary throws ArgumentException on a repeated Id.
                    _reportDateTimeResults = new List<IntercommunicationReportDateTimeResult>(report.DateTimeResults).ToDictionary(x => x.Id, x => x);
                }
                if (report.DoubleResults != null)
                {
                    // Groups results by StepSize. Within one step size a repeated Id overwrites
                    // the earlier result, while the same Id under step sizes 60 and 1440 is kept
                    // twice.
                    foreach (var doubleResult in _report.DoubleResults)
                    {
                        if (_reportDoubleResults.TryGetValue(doubleResult.StepSize, out var dict))
                        {
                            dict[doubleResult.Id] = doubleResult;
                        }
                        else
                        {
                            dict = new Dictionary<Guid, IntercommunicationReportDoubleResult>();
                            dict.Add(doubleResult.Id, doubleResult);
                            _reportDoubleResults.Add(doubleResult.StepSize, dict);
                        }
                    }
                }
            }
            _parameters = parameters;
        }

        public AlarmDataParameters Parameters => _parameters;


        /// <summary>
        /// Returns a new array on each call, in report order, and an empty one when there are no
        /// results.
        /// </summary>
        public IntercommunicationReportDateTimeResult[] DateTimeResults()
        {
            var returnlist = new List<IntercommunicationReportDateTimeResult>();
            if (_report != null && _report.DateTimeResults != null)
            {
                returnlist.AddRange(_report.DateTimeResults);
            }
            return returnlist.ToArray();
        }
        /// <summary>
        /// Returns null when the id is unknown.
        /// </summary>
        public IntercommunicationReportDateTimeResult DateTimeResult(Guid id)
        {
            IntercommunicationReportDateTimeResult value = null;
            _reportDateTimeResults.TryGetValue(id, out value);
            return value;
        }

        public IntercommunicationReportDoubleResult[] DoubleResults()
        {
            var returnlist = new List<IntercommunicationReportDoubleResult>();
            if (_report != null && _report.DoubleResults != null)
            {
                returnlist.AddRange(_report.DoubleResults);
            }
            return returnlist.ToArray();
        }

        /// <summary>
        /// Returns null when either the step size or the id is unknown.
        /// </summary>
        public IntercommunicationReportDoubleResult DoubleResult(Guid id, int stepSize)
        {
            if (_reportDoubleResults.TryGetValue(stepSize, out var dict))
            {
                dict.TryGetValue(id, out var result);
                return result;
            }
            return null;
        }

        /// <summary>
        /// Returns a copy of the report's server list, or an empty array when there is no report.
        /// </summary>
        public IntercommunicationReportServer[] Servers()
        {
            var returnlist = new List<IntercommunicationReportServer>();
            if (_report != null)
            {
                returnlist.AddRange(_report.Servers);
            }
            return returnlist.ToArray();
        }
    }
}
