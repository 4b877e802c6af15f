namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    ///<summary>
    /// Response Time values for Alarm response time report
    ///</summary>
    public enum ResponseTime
    {
        ///<summary>
        /// Alarm can be grouped into 30 minutes chunks
        ///</summary>
        ThirtyMinutes,
        ///<summary>
        /// Alarm can be grouped into 1 hour chunks
        ///</summary>
        OneHour,
        ///<summary>
        /// Alarm can be grouped into 2 hours chunks
        ///</summary>
        TwoHours,
        ///<summary>
        /// Alarm can be grouped into 8 hours chunks
        ///</summary>
        EightHours,
        ///<summary>
        /// Alarm can be grouped into 24 hours chunks
        ///</summary>
        OneDay,
        ///<summary>
        /// Alarm can be grouped into 2 days chunks
        ///</summary>
        TwoDays,
        ///<summary>
        /// Alarm can be grouped into 1 week chunks
        ///</summary>
        OneWeek,
        // Names the alarm report page uses for the same response times:
        THIRTYMINUTES = ThirtyMinutes,
        ONEHOUR = OneHour,
        TWOHOURS = TwoHours,
        EIGHTHOURS = EightHours,
        ONEDAY = OneDay,
        TWODAYS = TwoDays,
        ONEWEEK = OneWeek,
        // Summary chart periods of the alarm summary graph; no response time of this list maps to them:
        Second = 7,
        Hour,
        Day,
        Week,
        Month,
        Year,
        Period,
    }
}
