using System;

namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    /// <summary>
    /// Defines a sub report that the user is permitted to access (just the Guid and Name).
    /// </summary>
    public class AlarmSubReport
    {
        /// <summary>
        /// Parameterless constructor, so instances can be created empty and filled through the
        /// setters.
        /// </summary>
        public AlarmSubReport()
        {
        }
        /// <summary>
        /// Gets/Sets ReportId
        /// </summary>
        public Guid ReportId { get; set; }
        /// <summary>
        /// Gets/Sets Name
        /// </summary>
        public string Name { get; set; }
    }
}
