namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    ///<summary>
    /// The attachment state of a Recording Server.
    ///</summary>
    public enum RecorderAttachState
    {
        ///<summary>
        /// There is no connection to the recording server.
        ///</summary>
        NotConnected,

        ///<summary>
        /// Theconnection to the recording server has been established, but the 
        ///  Recording Server is still working on joining together recorders.
        ///</summary>
        AttachedPending,

        ///<summary>
        /// The Recording Server is joined and ready for use.
        ///</summary>
        Attached,

        ///<summary>
        /// The status is unknown, which might indicate a communication problem between
        /// the recording server and management server.
        ///</summary>
        Unknown
    }
}
