using System;

namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    /// <summary>
    /// Data point for counter instance values
    /// </summary>
    public class HistoryData
    {
        /// <summary>
        /// Parameterless constructor, so a point can be created empty and filled through its
        /// setters.
        /// </summary>
        public HistoryData()
        {
        }
        /// <summary>
        /// The value at the given time
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// The time of measurement
        /// </summary>
        public DateTime Time { get; set; }
    }
}
