using System;

namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    ///<summary>
    /// The status of a Watchdog service for a Recording Server.
    ///</summary>
    public enum ServiceStatus
    {
        /// <summary>
        /// Do not use this value
        /// </summary>
        [Obsolete("Do not use this value")]
        Unknown = 255,

        ///<summary>
        /// The Windows Service has not yet started. 
        ///</summary>
        Indeterminate = 0,

        ///<summary>
        /// The service is waiting to be resumed.
        ///</summary>
        ContinuePending = 1,

        ///<summary>
        /// The service is paused.
        ///</summary>
        Paused = 2,

        ///<summary>
        /// The service is preparing to pause.
        ///</summary>
        PausePending = 3,

        ///<summary>
        /// he Watchdog service is running, but no other information is available.
        ///</summary>
        Running = 4,

        ///<summary>
        /// The service is preparing for startup.
        ///</summary>
        StartPending = 5,

        ///<summary>
        /// The service is stopped. This is either due to a clean shutdown, or much more
        /// likely, a crash after startup. Typically, this is a catastrophic failure
        /// inside the service, typically involving an unhandled exception. 
        /// </summary>
        Stopped = 6,

        ///<summary>
        /// The service is preparing to stop.
        ///</summary>
        StopPending = 7,
    }
}
