/*
 * Carries everything needed to request one alarm report: server address, credentials, culture,
 * time zone, report type, interval and two session ids. AlarmDataLayer validates it before each
 * request. It then compares it with the cached request's parameters to decide whether a new report
 * must be fetched.
 */
using System;

namespace VideoOS.Reporting.Web.Plugin.Alarm
{
    public class AlarmDataParameters : IEquatable<AlarmDataParameters>
    {
        /// <summary>
        /// Used with the property setters. Values stay null until set, so ValidateParameters must
        /// pass before the object is used.
        /// </summary>
        public AlarmDataParameters()
        {
        }
        public AlarmDataParameters(Guid sessionId, string reportType, int interval, string eventServerAddress,
            string token, string culture, TimeZoneInfo timeZoneInfo, Guid wcfSessionId)
        {
            SessionId = sessionId;
            ReportType = reportType;
            Interval = interval;

            EventServerAddress = eventServerAddress;
            Token = token;
            Culture = culture;
            WcfSessionId = wcfSessionId;
            TimeZone = timeZoneInfo;
        }

        public string EventServerAddress { get; set; }
        public string Culture { get; set; }
        public string Token { get; set; }

        /// <summary>
        /// Report Interval
        /// </summary>
        public int Interval { get; set; }

        public Guid SessionId { get; set; }

        /// <summary>
        /// Specific ReportType (RuleViolation, TimeInState, Rule, Transactions)
        /// </summary>
        public string ReportType { get; set; }

        public TimeZoneInfo TimeZone { get; set; }

        public Guid WcfSessionId { get; set; }

        /// <summary>
        /// Checks the properties in order and throws InvalidParameterException named after the
        /// first empty or null one. Interval and both ids are not checked, so zero or Guid.Empty
        /// pass.
        /// </summary>
        public void ValidateParameters()
        {
            if (string.IsNullOrEmpty(EventServerAddress))
            {
                throw new InvalidParameterException("EventServerAddress");
            }
            if (string.IsNullOrEmpty(ReportType))
            {
                throw new InvalidParameterException("ReportType");
            }
            if (string.IsNullOrEmpty(Culture))
            {
                throw new InvalidParameterException("Culture");
            }
            if (string.IsNullOrEmpty(Token))
            {
                throw new InvalidParameterException("Token");
            }
            if (TimeZone is null)
            {
                throw new InvalidParameterException("TimeZone");
            }
        }
        /// <summary>
        /// Returns true only when all eight properties match; string properties are compared
        /// ordinally and case-sensitively by string.Equals. Any difference, such as Interval 1440
        /// against 60 or a renewed Token, makes AlarmDataLayer fetch a new report.
        /// </summary>
        public bool Equals(AlarmDataParameters other)
        {
            if (other == null)
            {
                return false;
            }
            // always match Token, Culture, ...
            if (EventServerAddress.Equals(other.EventServerAddress) 
                && Culture.Equals(other.Culture) 
                && Token.Equals(other.Token))
            {
                if (Interval.Equals(other.Interval))
                {
                    if (SessionId.Equals(other.SessionId)
                        && ReportType.Equals(other.ReportType)
                        && TimeZone.Equals(other.TimeZone))
                    {
                        if (WcfSessionId.Equals(other.WcfSessionId))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }
}
