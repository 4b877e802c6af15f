namespace VideoOS.Import.ServiceController
{
    /// <summary>
    /// Shared settings for VideoOS.Import
    /// </summary>
    internal class SharedSettings
    {
        /// <summary>
        /// Remoting object for communicatio with the Import Server
        /// </summary>
        public const string ServerRemotingObjectName = "ServerService.rem";

        /// <summary>
        /// Remoting object for communicatio with the Import Recorder
        /// </summary>
        public const string RecorderRemotingObjectName = "RecorderService.rem";

        /// <summary>
        /// Remoting object for communicatio with the Import Failover
        /// </summary>
        public const string FailoverRemotingObjectName = "FailoverService.rem";

        /// <summary>
        /// Remoting object for communicatio with the SNMP Agent
        /// </summary>
        public const string SNMPAgentRemotingObjectName = "SNMPAgentComm.rem";
    }
}
