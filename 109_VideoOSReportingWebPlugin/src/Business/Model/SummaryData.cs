namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    /// <summary>
    /// Representing a summary point
    /// </summary>
    public class SummaryData
    {
        /// <summary>
        /// Parameterless constructor, so a point can be created empty and filled through its
        /// setters.
        /// </summary>
        public SummaryData()
        {
        }
        /// <summary>
        /// Gets or sets value
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// Gets or sets summary step in seconds
        /// </summary>
        public double SummaryStep { get; set; }
    }
}
