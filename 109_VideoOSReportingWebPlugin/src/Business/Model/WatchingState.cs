using System;

namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    ///<summary>
    /// The state of the Watchdog Service for a Recording Server's primary recording server.
    ///</summary>
    public enum WatchingState
    {
        /// <summary>
        /// Do not use this value
        /// </summary>
        [Obsolete("Do not use this value")]
        Unknown = 255,

        ///<summary>
        /// A fatal error has occured with the Recording Server (it has lost communication 
        /// with the Data Collector Controller).
        ///</summary>
        FatalError = 0,

        ///<summary>
        ///The Watchdog Service has detected a starting Recording Server.
        ///</summary>
        Starting = 1,

        ///<summary>
        /// The Watchdog Service is waiting for a (possibly) Idling Recording Server
        /// to start.
        ///</summary>
        Waiting = 2,

        ///<summary>
        /// An active Recording Server that is being watched.
        ///</summary>
        Watching = 3,

        ///<summary>
        /// Indicates a failer state where the Watchdog service has discovered
        /// that a Recording Server has stopped.
        ///</summary>
        Failover = 4,

        /// <summary>
        /// The Recording Server has stopped operation.
        /// </summary>
        Stopped = 5,

        /// <summary>
        /// This Watchdog service has been setup to monitor the primary recording server or is in the process 
        /// of switching from watching the secondary recording server back to watching the primary recording server.
        /// </summary>
        HotStandbyStarting = 6,

        /// <summary>
        /// This Watchdog service is monitoring the primary recording server and is ready to switch to watch the secondary recording server in case the primary recording server has a failure. 
        /// </summary>
        HotStandbyWatching = 7,

        /// <summary>
        /// This Watchdog service is monitoring the secondary recording server as result from a failover, the primary recording server has stopped.
        /// </summary>
        HotStandbyActive = 8,

        /// <summary>
        /// The Watchdog service has been setup to monitor the primary recording server or is in the 
        /// process of switching from watching the secondary recording server back to watching the primary recording server.
        /// </summary>
        HotStandbyStopping = 9,
        // Further states a failover server reports (the failover status control shows them):
        Stopping = 10,
        Normal = 11,
        Running = 12,
        Recording = 13,
        ConfigurationDone = 14,
        InFailover = 15,
        FailoverRunning = 16,
        Cancelling = 17
    }
}
