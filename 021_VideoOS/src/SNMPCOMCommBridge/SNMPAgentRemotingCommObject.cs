using System;

namespace VideoOS.SNMPCOMCommBridge
{
    /// <summary>
    /// Class for remoting communication.
    /// </summary>
    public class SNMPAgentRemotingCommObject : MarshalByRefObject, ISNMPAgentRemotingComm
    {
        private ISNMPManager _snmpManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="SNMPAgentRemotingCommObject"/> class.
        /// </summary>
        /// <param name="snmpManager">The SNMP manager.</param>
        public SNMPAgentRemotingCommObject(ISNMPManager snmpManager)

        {
            // There is no null check, so a null manager fails only when the first remote call
            // arrives.
            _snmpManager = snmpManager;
        }

        /// <summary>
        /// Gets the responds as xml.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns>string representing request.</returns>
        public string GetResponsAsXml(string query)
        {
            return _snmpManager.ProcessSNMPRequest(query);
        }

        /// <summary>
        /// Gets the trap as an Xml string.
        /// </summary>
        /// <returns>Xml string representing a collection of current traps.</returns>
        public string GetTrapAsXml()
        {
            return _snmpManager.ProcessSNMPTrapRequest();
        }

        /// <summary>
        /// Keepalive message
        /// </summary>
        public void KeepAlive()
        {
            _snmpManager.KeepAlive();
        }

        /// <summary>
        /// Gives the object an infinite lifetime instead of a lease.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            // Returning null keeps this remoted object alive for as long as its AppDomain lives.
            // Without it, the default lease could expire between keep-alives and disconnect
            // clients.
            return null;
        }

    }
}
