namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    ///<summary>
    /// Indicates the connection state of a Recording Server.
    ///</summary>
    public enum RecorderConnectionState
    {
        ///<summary>
        /// The Resource Server is not connected to the configuration database.
        ///</summary>
        Disconnected,

        /// <summary>
        /// The Resource Server is connected to the configuration database.
        /// </summary>
        Connected,

        /// <summary>
        /// The Resource Server is trying to reconnect to the configuration database.
        /// </summary>
        Reconnecting,

        /// <summary>
        /// The Recording Server was not able to contact the configuration databse 
        /// within 5 seconds of a connection attempt.
        /// </summary>
        Unknown
    }
}
