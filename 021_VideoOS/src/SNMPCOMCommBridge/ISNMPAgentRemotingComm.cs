namespace VideoOS.SNMPCOMCommBridge
{
    /// <summary>
    /// Interface for communication with SNMP Agent
    /// </summary>
    public interface ISNMPAgentRemotingComm
    {
        /// <summary>
        /// Sends a XML encoded request and returns a xml encoded response
        /// </summary>
        /// <param name="query">XML representation of an SNMP Request</param>
        /// <returns>XML representation of an SNMP Response</returns>
        string GetResponsAsXml(string query);

        /// <summary>
        /// Gets all traps as an Xml string.
        /// </summary>
        /// <returns>Xml string representing a collection of the most recent traps.</returns>
        string GetTrapAsXml();

        /// <summary>
        /// Keepalive signalling
        /// </summary>
        void KeepAlive();
    }
}
