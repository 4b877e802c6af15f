using System;

namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    ///<summary>
    /// The status of the connection to a hardware device.
    ///</summary>
    public enum ConnectStatus
    {
        /// <summary>
        /// Do not use this value
        /// </summary>
        [Obsolete("Do not use this value")]
        Unknown = 255,

        ///<summary>
        /// The hardware device is disconnected. 
        ///</summary>
        Disconnected = 1,
        /// <summary>
        /// The connection is being re-established with the hardware device. 
        /// </summary>
        Reconnecting,

        /// <summary>
        /// A connection is being established with the hardware device.
        /// </summary>
        Connecting,

        /// <summary>
        /// Recording server is connected to the hardware device.
        /// </summary>
        Connected,
        // A connection the failover server reports as broken:
        Broken = 5
    }
}
