namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    ///<summary>
    /// The state of a device's error.
    ///</summary>
    public enum ErrorState
    {
        ///<summary>
        /// Recording server can't access the device.
        ///</summary>
        StatusUnknown = 0,

        ///<summary>
        /// Recording server can access the device.
        ///</summary>
        StatusOk = 1,

        ///<summary>
        /// The device has been disabled.
        ///</summary>
        StatusDisabled = 2,

        ///<summary>
        /// The recording server has stopped recording from the device.
        ///</summary>
        StatusStopped = 3,

        ///<summary>
        /// There is an error writing recordings to the recording server's recording database.
        ///</summary>
        StatusError = 4,
    }
}
