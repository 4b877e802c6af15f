namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    ///<summary>
    /// The type of Timescale.
    ///</summary>
    public enum Timescale
    {
        ///<summary>
        /// The interval is one day
        ///</summary>
        Day,

        ///<summary>
        /// The interval is in weeks
        ///</summary>
        Week,

        ///<summary>
        /// The interval is in months
        ///</summary>
        Month,
        // Names the disk usage graph uses for the same scales:
        Min = Day,
        Hour24 = Week,
        Day7 = Month,
    }
}
