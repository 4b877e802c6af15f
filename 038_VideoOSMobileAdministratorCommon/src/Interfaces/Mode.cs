namespace VideoOS.Mobile.Administrator.Common.Interfaces
{
    /// <summary>
    /// Screen mode passed to Create.
    /// </summary>
    public enum Mode
    {
        /// <summary>
        /// Control will add data and will not have a listener who already has the control
        /// </summary>
        Add,

        /// <summary>
        /// Control will load data from ServerId.
        /// </summary>
        Edit,

        /// <summary>
        /// Add that fills all possible fields automatically
        /// </summary>
        AutomaticAdd,

        /// <summary>
        /// Control used to show data, should not change nor submit data
        /// </summary>
        View
    };
}
