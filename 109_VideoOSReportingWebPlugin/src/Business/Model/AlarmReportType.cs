namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    ///<summary>
    /// Contains a list of alarm report types
    ///</summary>
    public enum AlarmReportType
    {
        ///<summary>
        /// No report type
        ///</summary>
        Empty,
        ///<summary>
        /// Alarm can be grouped into given timescale by category
        ///</summary>
        Category,
        ///<summary>
        /// Alarm can be grouped into given timescale by state
        ///</summary>
        State,
        ///<summary>
        /// Alarm can be grouped into given timescale by priority
        ///</summary>
        Priority,
        ///<summary>
        /// Alarm can be grouped into given timescale by reason codes
        ///</summary>
        ReasonCode,
        ///<summary>
        /// Alarm can be grouped into given timescale by site
        ///</summary>
        Site,
        ///<summary>
        /// Alarm can be grouped into given timescale by response time
        ///</summary>
        ResponseTime,
    }
}
