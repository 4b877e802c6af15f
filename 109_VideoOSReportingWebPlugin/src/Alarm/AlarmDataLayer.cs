/*
 * Fetches alarm reports from an event server through an IIntercommunicationCommandAgent. It turns
 * them into server lists, sub-report lists, history points and summary points for the web plugin.
 * Each Get method goes through GetReport, which calls GenerateReport and then reads the report
 * cached under the parameters' SessionId. GenerateReport validates the parameters and reuses the
 * cached report when its stored parameters are equal; otherwise it asks the agent for a new report
 * and stores it as a LocalReportData. One lock serializes all access to the shared static cache,
 * and service faults are translated into the plugin's own exception types.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using VideoOS.Reporting.Web.Plugin.ServiceClients.Intercommunication;
using System.Linq;
using VideoOS.Reporting.Web.Plugin.Business.Alarm;
using VideoOS.Reporting.Web.Plugin.Base;
using VideoOS.Reporting.Web.Plugin.Business.Model;

namespace VideoOS.Reporting.Web.Plugin.Alarm
{
    internal class AlarmDataLayer
    {
        /// <summary>
        /// One cached report per SessionId, shared by all callers in the process. A session keeps
        /// only its latest report, which is replaced whenever its parameters change.
        /// </summary>
        private static Dictionary<Guid, LocalReportData> _lastReportData = new Dictionary<Guid, LocalReportData>();
        /// <summary>
        /// Guards _lastReportData. The Get methods, GetReport and GenerateReport all take this
        /// lock, and Monitor locks are reentrant, so the nested lock statements on one thread do
        /// not block each other.
        /// </summary>
        private static object _lastReportDataLock = new object();

        private static IntercommunicationReportRequest GenerateReportRequest(AlarmDataParameters parameters)
        {
            // The Data XML asks for step sizes 1, 60 and 1440. GetSummaryData looks results up
            // with its interval as the step size, so an interval matching no returned step size
            // ends in InvalidParameterException.
            var request = new IntercommunicationReportRequest
            {
                ReportType = parameters.ReportType,
                Interval = parameters.Interval,
                Data = "<stepSizes><stepSize>1</stepSize><stepSize>60</stepSize><stepSize>1440</stepSize></stepSizes>"
            };
            return request;
        }

        /// <summary>
        /// Makes sure the cache holds a report for this SessionId that was built from equal
        /// parameters, calling the agent only when it does not. When the agent returns null,
        /// nothing is stored.
        /// </summary>
        private static void GenerateReport(AlarmDataParameters alarmDataParameters, IIntercommunicationCommandAgent agent)
        {
            try
            {
                if (alarmDataParameters == null)
                {
                    throw new InvalidParameterException("alarmDataParameters");
                }
                // Validation runs before the cache lookup, so the cached parameters compared by
                // Equals have also passed it.
                alarmDataParameters.ValidateParameters();

                lock (_lastReportDataLock)
                {
                    // With equal parameters the cached report is reused and no server call is
                    // made. With different parameters the old entry is dropped first, so a null
                    // result below cannot leave a stale report for GetReport to return.
                    if (_lastReportData.TryGetValue(alarmDataParameters.SessionId, out var data))
                    {
                        if (data.Parameters.Equals(alarmDataParameters))
                        {
                            return;
                        }
                        _lastReportData.Remove(alarmDataParameters.SessionId);
                    }
                }
                var request = GenerateReportRequest(alarmDataParameters);
                // When reached through a Get method, this remote call runs while the caller still
                // holds _lastReportDataLock, so requests for other sessions wait for it.
                var report = agent.GenerateReport(alarmDataParameters.EventServerAddress, alarmDataParameters.Token, alarmDataParameters.Culture, alarmDataParameters.TimeZone, alarmDataParameters.WcfSessionId, request);

                if (report != null)
                {
                    lock (_lastReportDataLock)
                    {
                        var localReportdata = new LocalReportData(report, alarmDataParameters);
                        _lastReportData[alarmDataParameters.SessionId] = localReportdata;
                    }
                }
            }
            catch (EndpointNotFoundException)
            {
                throw new CommunicationException();
            }
            catch (FaultException<IntercommunicationServiceFault> ex)
            {
                // Service faults are mapped by ErrorReason to UnauthorizedAccessException,
                // InvalidTimeoutException, InvalidTokenException or UnknownErrorException. An
                // exception thrown inside a catch block is not caught by the sibling catch
                // clauses, so these reach the caller unchanged.
                switch (ex.Detail.ErrorReason)
                {
                    case IntercommunicationFaultType.Unauthorized:
                        throw new UnauthorizedAccessException();
                    case IntercommunicationFaultType.InvalidTimeout:
                        throw new InvalidTimeoutException();
                    case IntercommunicationFaultType.InvalidToken:
                        throw new InvalidTokenException();
                    default:
                        throw new UnknownErrorException();
                }
            }
            catch (InvalidParameterException)
            {
                // This clause must stay before the catch for Exception so validation failures keep
                // their type and property name instead of becoming UnknownErrorException.
                throw;
            }
            catch (Exception)
            {
                // Anything else becomes UnknownErrorException without the original exception
                // attached. This includes ArgumentException from LocalReportData on duplicate
                // date-time result ids.
                throw new UnknownErrorException();
            }
        }

        /// <summary>
        /// Removes the local cached version of the report
        /// </summary>
        /// <param name="sessionId"></param>
        internal static void ClearReportCache(Guid sessionId)
        {
            // Dropping the entry makes the next Get call go to the server, even when its
            // parameters are equal to the cached ones.
            lock (_lastReportDataLock)
            {
                if (_lastReportData.ContainsKey(sessionId))
                {
                    _lastReportData.Remove(sessionId);
                }
            }
        }

        /// <summary>
        /// Generates a new report on the selected server and return the servers part of the results
        /// </summary>
        /// <param name="alarmDataParameters"></param>
        /// <param name="agent"></param>
        /// <returns></returns>
        internal static List<ServerData> GetServers(AlarmDataParameters alarmDataParameters, IIntercommunicationCommandAgent agent)
        {
            // The lock spans both generation and conversion, so another thread cannot replace this
            // session's entry in between.
            lock (_lastReportDataLock)
            {
                return ConvertToServerData(GetReport(alarmDataParameters, agent));
            }
        }

        /// <summary>
        /// Generates a new report on the selected server and return a list of subreports
        /// </summary>
        /// <param name="alarmDataParameters"></param>
        /// <param name="agent"></param>
        /// <returns></returns>
        internal static List<AlarmSubReport> GetAlarmSubReports(AlarmDataParameters alarmDataParameters, IIntercommunicationCommandAgent agent)
        {
            lock (_lastReportDataLock)
            {
                return ConvertToSubReports(GetReport(alarmDataParameters, agent));
            }
        }

        /// <summary>
        /// Generates a new report on the selected server and return a list of history data based on the parameters
        /// </summary>
        /// <param name="reportId"></param>
        /// <param name="alarmDataParameters"></param>
        /// <param name="agent"></param>
        /// <returns></returns>
        internal static List<HistoryData> GetHistoryData(Guid reportId, AlarmDataParameters alarmDataParameters, IIntercommunicationCommandAgent agent)
        {
            lock (_lastReportDataLock)
            {
                return ConvertToHistoryData(GetReport(alarmDataParameters, agent), reportId);
            }
        }

        /// <summary>
        /// Generates a new report on the selected server and return a list of summary data based on the parameters
        /// </summary>
        /// <param name="reportId"></param>
        /// <param name="SummaryIntervalInMinutes"></param>
        /// <param name="alarmDataParameters"></param>
        /// <param name="agent"></param>
        /// <returns></returns>
        internal static List<SummaryData> GetSummaryData(Guid reportId, int SummaryIntervalInMinutes, AlarmDataParameters alarmDataParameters, IIntercommunicationCommandAgent agent)
        {
            lock (_lastReportDataLock)
            {
                return ConvertToSummaryData(GetReport(alarmDataParameters, agent), reportId, SummaryIntervalInMinutes);
            }
        }

        /// <summary>
        /// Holding the lock over GenerateReport and the read ensures the entry read is the one just
        /// checked or stored. When the agent returned null and nothing is cached,
        /// UnknownErrorException is thrown here; this throw is outside GenerateReport's try, so it
        /// is not translated again.
        /// </summary>
        private static LocalReportData GetReport(AlarmDataParameters alarmDataParameters, IIntercommunicationCommandAgent agent)
        {
            lock (_lastReportDataLock)
            {
                GenerateReport(alarmDataParameters, agent);
                if (_lastReportData.TryGetValue(alarmDataParameters.SessionId, out var result))
                {
                    return result;
                }
                throw new UnknownErrorException("Report was not generated");
            }
        }

        private static List<ServerData> ConvertToServerData(LocalReportData tempReport)
        {
            var returnlist = new List<ServerData>();

            foreach (var server in tempReport.Servers())
            {
                returnlist.Add(new ServerData { Name = server.Name, Included = server.Included, StateField = server.State });
            }

            return returnlist;
        }

        private static List<SummaryData> ConvertToSummaryData(LocalReportData tempReport, Guid reportId, int summaryIntervalInMinutes)
        {
            // The lookup is by report id inside the step-size group equal to
            // summaryIntervalInMinutes. For example, id X with interval 60 finds only a double
            // result with Id X and StepSize 60. A null result for an unknown id or step becomes
            // InvalidParameterException.
            var results = tempReport.DoubleResult(reportId, summaryIntervalInMinutes);
            if (results == null)
            {
                throw new InvalidParameterException("Unknown reportId for summary results");
            }
            var returnlist = new List<SummaryData>(results.Data.Length);
            for (int index = 0; index < results.Data.Length; index++)
            {
                returnlist.Add(new SummaryData { SummaryStep = results.Data[index].Key, Value = results.Data[index].Value });
            }
            return returnlist;
        }

        private static List<HistoryData> ConvertToHistoryData(LocalReportData reportData, Guid reportId)
        {
            // A null result for an id that is not among the date-time results becomes
            // InvalidParameterException. A sub-report id that comes only from the double results
            // therefore fails here.
            var results = reportData.DateTimeResult(reportId);
            if (results == null)
            {
                throw new InvalidParameterException("Unknown reportId for datetime results");
            }
            var returnlist = new List<HistoryData>(results.Data.Length);
            for (int index = 0; index < results.Data.Length; index++)
            {
                returnlist.Add(new HistoryData { Time = results.Data[index].Key, Value = results.Data[index].Value });
            }
            return returnlist;
        }

        /// <summary>
        /// Lists the date-time results first, then each double result whose Id is not listed yet.
        /// If Id A appears at step 1 and again at step 60, the Id check yields one entry for A,
        /// named after the first result seen.
        /// </summary>
        private static List<AlarmSubReport> ConvertToSubReports(LocalReportData reportData)
        {
            var returnlist = new List<AlarmSubReport>();

            var dataTimeResults = reportData.DateTimeResults();
            if (dataTimeResults.Length > 0)
            {
                for (int index = 0; index < dataTimeResults.Length; index++)
                {
                    returnlist.Add(new AlarmSubReport { Name = dataTimeResults[index].Name, ReportId = dataTimeResults[index].Id });
                }
            }

            var doubleResults = reportData.DoubleResults();
            if (doubleResults.Length > 0)
            {
                for (int index = 0; index < doubleResults.Length; index++)
                {
                    if (!returnlist.Any(item => item.ReportId == doubleResults[index].Id))
                    {
                        returnlist.Add(new AlarmSubReport { Name = doubleResults[index].Name, ReportId = doubleResults[index].Id });
                    }
                }
            }
            return returnlist;
        }
    }
}
