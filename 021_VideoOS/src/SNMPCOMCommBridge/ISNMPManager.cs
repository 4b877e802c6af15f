namespace VideoOS.SNMPCOMCommBridge
{
    /// <summary>
    /// Interface for SNMP manager.
    /// </summary>
    public interface ISNMPManager
    {
        /// <summary>
        /// Process an incoming SNMP request, and returns it as a XML string
        /// </summary>
        /// <param name="request">XML formatted SNMP request</param>
        /// <returns>XML formatted SNMP response</returns>
        string ProcessSNMPRequest(string request);

        /// <summary>
        /// Processes the SNMP trap request.
        /// </summary>
        /// <returns>XML formatted collection of SNMP traps</returns>
        string ProcessSNMPTrapRequest();

        /// <summary>
        /// Adds a SNMP Trap.
        /// </summary>
        /// <param name="trapXml">The trap XML.</param>
        void AddSNMPTrap(string trapXml);

        /// <summary>
        /// Keepalive signalling
        /// </summary>
        void KeepAlive();
    }
}
