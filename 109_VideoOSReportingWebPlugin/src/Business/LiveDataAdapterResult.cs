/*
 * Holds one network adapter's live figures, each paired with its unit, and builds such a result
 * from a stored adapter overview.
 */
using System;
using VideoOS.Reporting.Web.Plugin.Business.Model;
using VideoOS.Reporting.Web.Plugin.Live;

namespace VideoOS.Reporting.Web.Plugin.Business
{
    public class LiveDataAdapterResult
    {
        public string InstanceName { get; set; }
        public float SentSec { get; set; }
        public Unit SentSecUnit { get; set; }
        public float ReceivedSec { get; set; }
        public Unit ReceivedSecUnit { get; set; }
        public float Total { get; set; }
        public Unit TotalUnit { get; set; }
        public float CurrentBandwidth { get; set; }
        public Unit CurrentBandwidthUnit { get; set; }
        public float Utilization { get; set; }
        public Unit UtilizationUnit { get; set; }
        public bool Error { get; set; }
        public bool Empty { get; set; }

        /// <summary>
        /// Copies the stored sent, received and total values, cast to float, with their units.
        /// Bandwidth and utilization are not in the overview, so they stay 0 with unknown units,
        /// and Error and Empty stay false. Throws on a null overview.
        /// </summary>
        public static LiveDataAdapterResult Convert(AdapterOverview overview)
        {
            if (overview == null) throw new ArgumentNullException("overview");

            return new LiveDataAdapterResult()
            {
                CurrentBandwidthUnit = Unit.Unknown,
                InstanceName = overview.AdapterName,
                ReceivedSec = (float)overview.AdapterReceived.Value,
                ReceivedSecUnit = overview.AdapterReceived.Unit,
                SentSec = (float)overview.AdapterSent.Value,
                SentSecUnit = overview.AdapterSent.Unit,
                Total = (float)overview.AdapterTotal.Value,
                TotalUnit = overview.AdapterTotal.Unit,
                UtilizationUnit = Unit.Unknown
            };
        }
    }
}
