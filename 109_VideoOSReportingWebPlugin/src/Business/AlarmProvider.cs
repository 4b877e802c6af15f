using System;
using System.Collections.Generic;
using System.Security;
using VideoOS.Reporting.Web.Plugin.Alarm;
using VideoOS.Reporting.Web.Plugin.Base;
using VideoOS.Reporting.Web.Plugin.Business;
using VideoOS.Reporting.Web.Plugin.Business.Alarm;
using VideoOS.Reporting.Web.Plugin.Business.Model;

namespace VideoOS.Reporting.Web.Plugin.Business
{
    /// <summary>
    /// Provides alarm data to various alarm reports.
    /// </summary>
    public static class AlarmProvider
    {
        /// <summary>
        /// Remove all the alarm data cached for a given session.
        /// </summary>
        /// <param name="sessionId">The session guid.</param>
        public static void ClearAlarmCache(Guid sessionId)
        {
            AlarmDataLayer.ClearReportCache(sessionId);
        }

        /// <summary>
        /// Get a list of server objects.
        /// </summary>
        /// <param name="sessionId">ID to track session association with this request.</param>
        /// <param name="reportType">The type of the report that the request for.</param>
        /// <param name="alarmTimescale">The time frame the report should display.</param>
        /// <param name="eventServerAddress">The address of the event server.</param>
        /// <param name="timeZoneInfo">The time zone-difference between the client and the Management Server.</param>
        /// <param name="token">The token of the user making the request.</param>
        /// <param name="culture">The clients current culture string ("en-us", "da-dk", ...).</param>
        /// <returns>A list of server objects.</returns>
        public static List<ServerData> GetServers(Guid sessionId, AlarmReportType reportType, AlarmTimescale alarmTimescale, string eventServerAddress, TimeZoneInfo timeZoneInfo, string token, string culture)
        {
            // Guid.Empty is passed as the last argument in every request built here.
            AlarmDataParameters parameters = new AlarmDataParameters(sessionId, TranslateReportType(reportType), TranslateAlarmTimeScale(alarmTimescale), eventServerAddress, token, culture, timeZoneInfo, Guid.Empty);
            return AlarmDataLayer.GetServers(parameters, new IntercommunicationCommandAgentWrapper());
        }

        /// <summary>
        /// Get a list of sub report objects. These objects contain the data for the sub reports.
        /// </summary>
        /// <param name="sessionId">ID to track session association with this request.</param>
        /// <param name="reportType">The type of the report that the request for.</param>
        /// <param name="alarmTimescale">The time frame the report should display.</param>
        /// <param name="eventServerAddress">The address of the event server.</param>
        /// <param name="timeZoneInfo">The time zone-difference between the client and the Management Server.</param>
        /// <param name="token">The token of the user making the request.</param>
        /// <param name="culture">The clients current culture string ("en-us", "da-dk", ...).</param>
        /// <returns>A list of sub report objects.</returns>
        public static List<AlarmSubReport> GetSubReports(Guid sessionId, AlarmReportType reportType, AlarmTimescale alarmTimescale, string eventServerAddress, TimeZoneInfo timeZoneInfo, string token, string culture)
        {
            AlarmDataParameters parameters = new AlarmDataParameters(sessionId, TranslateReportType(reportType), TranslateAlarmTimeScale(alarmTimescale), eventServerAddress, token, culture, timeZoneInfo, Guid.Empty);

            return AlarmDataLayer.GetAlarmSubReports(parameters, new IntercommunicationCommandAgentWrapper());
        }

        /// <summary>
        /// Get a list of history data objects for a given report.
        /// </summary>
        /// <param name="sessionId">ID to track session association with this request.</param>
        /// <param name="reportId">The guid of the report the history data should be pulled from.</param>
        /// <param name="reportType">The type of the report that the request for.</param>
        /// <param name="alarmTimescale">The time frame the report should display.</param>
        /// <param name="eventServerAddress">The address of the event server.</param>
        /// <param name="timeZoneInfo">The time zone-difference between the client and the Management Server.</param>
        /// <param name="token">The token of the user making the request.</param>
        /// <param name="culture">The clients current culture string ("en-us", "da-dk", ...).</param>
        /// <returns>A list of history data objects.</returns>
        public static List<HistoryData> GetHistoryData(Guid sessionId, Guid reportId, AlarmReportType reportType, AlarmTimescale alarmTimescale, string eventServerAddress, TimeZoneInfo timeZoneInfo, string token, string culture)
        {
            AlarmDataParameters parameters = new AlarmDataParameters(sessionId, TranslateReportType(reportType), TranslateAlarmTimeScale(alarmTimescale), eventServerAddress, token, culture, timeZoneInfo, Guid.Empty);
            return AlarmDataLayer.GetHistoryData(reportId, parameters, new IntercommunicationCommandAgentWrapper());
        }

        /// <summary>
        /// Get a list of summary data for a given report.
        /// </summary>
        /// <param name="sessionId">ID to track session association with this request.</param>
        /// <param name="reportId">The guid of the report the summary data should be pulled from.</param>
        /// <param name="reportType">The type of the report that the request for.</param>
        /// <param name="alarmTimescale">The time frame the report should display.</param>
        /// <param name="responseTimes">The response time range the summary should cover.</param>
        /// <param name="eventServerAddress">The address of the event server.</param>
        /// <param name="timeZoneInfo">The time zone-difference between the client and the Management Server.</param>
        /// <param name="token">The token of the user making the request.</param>
        /// <param name="culture">The clients current culture string ("en-us", "da-dk", ...).</param>
        /// <returns>A list of summary data objects.</returns>
        public static List<SummaryData> GetSummaryData(Guid sessionId, Guid reportId, AlarmReportType reportType, AlarmTimescale alarmTimescale, ResponseTime responseTimes, string eventServerAddress, TimeZoneInfo timeZoneInfo, string token, string culture)
        {
            AlarmDataParameters parameters = new AlarmDataParameters(sessionId, TranslateReportType(reportType), TranslateAlarmTimeScale(alarmTimescale), eventServerAddress, token, culture, timeZoneInfo, Guid.Empty);
            // The interval size in minutes goes to the event server; the cutoff applied below is
            // counted in steps of that interval, not in minutes.
            List<SummaryData> list = AlarmDataLayer.GetSummaryData(reportId, TranslateResponseTimesToSummaryTimeIntervalInMinutes(responseTimes), parameters, new IntercommunicationCommandAgentWrapper());

            // the numbers are 2000+, and then the last two are 0 so then we are 
            // sure we didn't close any alarm. The report will then display 'Did not close any alarms'
            if (list[list.Count - 2].SummaryStep == 0)
            {
                // remove the 2000+ number. We don't need it. 
                list.RemoveRange(list.Count - 3, 3);

                //remove -1 and use that for this one
                list.RemoveAt(0);

                // rename the ones we have, so they match.
                for (int i = 0; i < list.Count; i++)
                {
                    //i is zero based
                    list[i].SummaryStep = i;
                }
            }

            // Cut off all summary steps outside the limits.
            list = list.FindAll(item => item.SummaryStep >= 0 && item.SummaryStep <= TranslateResponseTimesToCutoffTime(responseTimes));

            return list;
        }

        /// <summary>
        /// Translates our (the web-service) enum of timescales to a number of minutes understood by the Event server.
        /// </summary>
        /// <param name="alarmTimescale">Time interval.</param>
        /// <returns>The number of minutes in the time interval.</returns>
        private static int TranslateAlarmTimeScale(AlarmTimescale alarmTimescale)
        {
            // Month and SixMonth count 31-day months: a month is 44,640 minutes and six months are
            // 267,840. A year is 365 days, or 525,600 minutes.
            switch (alarmTimescale)
            {
                case AlarmTimescale.Day:
                    return 24 * 60;
                case AlarmTimescale.Month:
                    return 24 * 60 * 31;
                case AlarmTimescale.SixMonth:
                    return 24 * 60 * 31 * 6;
                case AlarmTimescale.Week:
                    return 24 * 60 * 7;
                case AlarmTimescale.Year:
                    return 24 * 60 * 365;
                default:
                    throw new NotSupportedException(alarmTimescale.ToString());
            }
        }

        /// <summary>
        /// Translates the type of report into its equivalent string that the Event Server understands.
        /// </summary>
        /// <param name="reportType">The type of alarm report that we want.</param>
        /// <returns>The string that the event server understands.</returns>
        private static string TranslateReportType(AlarmReportType reportType)
        {
            // Empty is rejected just like an unknown value; the returned strings must match the
            // names the event server expects.
            switch (reportType)
            {
                case AlarmReportType.Empty:
                    throw new NotSupportedException(reportType.ToString());
                case AlarmReportType.Category:
                    return "Category";
                case AlarmReportType.State:
                    return "State";
                case AlarmReportType.Priority:
                    return "Priority";
                case AlarmReportType.ReasonCode:
                    return "ReasonCode";
                case AlarmReportType.Site:
                    return "Site";
                case AlarmReportType.ResponseTime:
                    return "ResponseTime";
                default:
                    throw new NotSupportedException(reportType.ToString());
            }
        }

        /// <summary>
        /// Step size grows with the range: 1 minute up to two hours, 60 minutes up to two days, and
        /// 1,440 minutes for a week.
        /// </summary>
        private static int TranslateResponseTimesToSummaryTimeIntervalInMinutes(ResponseTime responseTime)
        {
            switch (responseTime)
            {
                case ResponseTime.ThirtyMinutes:
                    return 1;
                case ResponseTime.OneHour:
                    return 1;
                case ResponseTime.TwoHours:
                    return 1;
                case ResponseTime.EightHours:
                    return 1 * 60;
                case ResponseTime.OneDay:
                    return 1 * 60;
                case ResponseTime.TwoDays:
                    return 1 * 60;
                case ResponseTime.OneWeek:
                    return 1 * 24 * 60;
                default:
                    throw new NotSupportedException(responseTime.ToString());
            }
        }

        /// <summary>
        /// The cutoff counts steps of the interval chosen above. ThirtyMinutes gives 30 one-minute
        /// steps, TwoDays gives 48 hourly steps, and OneWeek gives 7 daily steps. The two switches
        /// must change together.
        /// </summary>
        private static int TranslateResponseTimesToCutoffTime(ResponseTime responseTime)
        {
            switch (responseTime)
            {
                case ResponseTime.ThirtyMinutes:
                    return 30;
                case ResponseTime.OneHour:
                    return 60;
                case ResponseTime.TwoHours:
                    return 120;
                case ResponseTime.EightHours:
                    return 8;
                case ResponseTime.OneDay:
                    return 24;
                case ResponseTime.TwoDays:
                    return 48;
                case ResponseTime.OneWeek:
                    return 7;
                default:
                    throw new NotSupportedException(responseTime.ToString());
            }
        }
    }
}
