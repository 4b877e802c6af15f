/*
 * Records one failover period: the recorder name and its start and end times.
 */
using System;

namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    public class FailoverIncident
    {
        public FailoverIncident()
        {
        }

        public string RecorderName { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
    }
}
