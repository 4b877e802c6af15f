/*
 * Runs a stored procedure that lists failover incidents for one failover server over a chosen
 * timescale, and turns each result row into a FailoverIncident. The whole query runs inside a
 * retryable block, so the procedure is prepared and its parameters are bound again on every
 * attempt. Rows are collected into a list and returned as an array. The Timescale value is turned
 * into the text the procedure receives, and database exceptions pass through MapException before
 * being rethrown.
 */
using System;
using System.Collections.Generic;


using System.Text;
using VideoOS.Reporting.Web.Plugin.Business.Model;

using VideoOS.Database.Common;
using VideoOS.Database.Common.DataAccess;

namespace VideoOS.Reporting.Web.Plugin.DataAccess
{
    class FailoverIncidenceComponent : ReportingResourceComponent
    {
        #region Failover Incidents

        private static class FailoverIncidentColumns
        {
            private static SqlColumnBinder RecorderName = new SqlColumnBinder("RecorderName");
            private static SqlColumnBinder StartTime = new SqlColumnBinder("StartTime");
            private static SqlColumnBinder EndTime = new SqlColumnBinder("EndTime");

            /// <summary>
            /// Start and end times go through ToLocalTime, so a value whose Kind is unspecified is
            /// treated as UTC and shifted to the server's local zone.
            /// </summary>
            public static FailoverIncident Bind(VideoOS.Utilities.Database.DatabaseDataReader reader)
            {
                return new FailoverIncident
                {
                    RecorderName = RecorderName.GetString(reader, true, "Not found"),
                    StartTime = StartTime.GetDateTime(reader, true, DateTime.MinValue).ToLocalTime(),
                    EndTime = EndTime.GetDateTime(reader, true, DateTime.MinValue).ToLocalTime()
                };
            }
        }

        public FailoverIncident[] GetFailoverIncidentsByFailoverServer(Guid failoverServerId, Timescale timeScale)
        {
            try
            {
                return Connection.ExecuteRetryable(() =>
                {
                    // Preparing here, inside the lambda, gives each retry a fresh command and
                    // fresh parameters instead of reusing ones from a failed attempt.
                    PrepareStoredProcedure("reporting_web_query_failover_incidence");
                    BindGuidType("@IDFailover", failoverServerId);
                    BindStringMax("@time_scale", TranslateTimescale(timeScale), false);
                    BindInt("@time_offset", 0);

                    VideoOS.Utilities.Database.DatabaseDataReader reader = ExecuteReader();
                    List<FailoverIncident> incidents = new List<FailoverIncident>();
                    while (reader.Read())
                    {
                        incidents.Add(FailoverIncidentColumns.Bind(reader));
                    }
                    return incidents.ToArray();
                });
            }
            catch (VideoOS.Utilities.Database.DatabaseException dbEx)
            {
                MapException(dbEx);
                // A bare throw keeps the original stack trace if MapException returns without
                // throwing.
                throw;
            }

        }

        /// <summary>
        /// Only Day, Month and Week are mapped. Any other value throws NotImplementedException,
        /// which is not a DatabaseException, so the catch block does not pass it to MapException.
        /// </summary>
        private static string TranslateTimescale(VideoOS.Reporting.Web.Plugin.Business.Model.Timescale timescale)
        {
            switch (timescale)
            {
                case VideoOS.Reporting.Web.Plugin.Business.Model.Timescale.Day:
                    return "Day";
                case VideoOS.Reporting.Web.Plugin.Business.Model.Timescale.Month:
                    return "Month";
                case VideoOS.Reporting.Web.Plugin.Business.Model.Timescale.Week:
                    return "Week";
                default:
                    throw new NotImplementedException("This timescale is not implemented");
            }
        }

        #endregion
    }
}
