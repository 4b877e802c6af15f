namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    /// <summary>
    /// The type of Alarm Timescale.
    /// </summary>
    public enum AlarmTimescale
    {
        ///<summary>
        /// Alarm can be grouped into daily chunks
        ///</summary>
        Day,
        ///<summary>
        /// Alarm can be grouped into weekly chunks
        ///</summary>
        Week,
        ///<summary>
        /// Alarm can be grouped into monthly chunks
        ///</summary>
        Month,
        ///<summary>
        /// Alarm can be grouped in six month chunks
        ///</summary>
        SixMonth,
        /// <summary>
        /// Alarm can be grouped in yearly chunks
        /// </summary>
        Year,
    }
}
