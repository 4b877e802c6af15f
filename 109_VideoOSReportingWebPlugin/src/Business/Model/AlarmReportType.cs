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
        // Names the alarm report page uses for the same report types (upper-cased, as the page's query parsing reads them):
        CATEGORY = Category,
        STATE = State,
        PRIORITY = Priority,
        SITE = Site,
        RESPONSETIME = ResponseTime,
    }
}
