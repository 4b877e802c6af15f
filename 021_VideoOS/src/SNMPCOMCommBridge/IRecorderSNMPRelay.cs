using System.Runtime.InteropServices;

namespace VideoOS.SNMPCOMCommBridge
{
    /// <summary>
    /// Interface for Recording Server SNMP Relay class
    /// </summary>
    [Guid("9D4111F2-630E-475e-B974-235EE88C7A48")]
    [ComVisible(true)]
    public interface IRecorderSNMPRelay
    {
        /// <summary>
        /// Setup remoting
        /// </summary>
        /// <param name="remotingPort">Port for remoting connection</param>
        /// <returns>SNMP Agent created connection</returns>
        [DispId(1)]
        bool InitRemoting(int remotingPort);

        /// <summary>
        /// Returns all traps from the SNMP Agent as Xml string
        /// </summary>
        /// <returns>Traps encoded in Xml string</returns>
        [DispId(2)]
        string GetTrapAsXml();

        /// <summary>
        /// Stops the keep-alive signalling
        /// </summary>
        [DispId(3)]
        void Stop();

        /// <summary>
        ///  Gets the number of running recorder instances.
        /// </summary>
        /// <returns>Number of recorder instances.</returns>
        [DispId(4)]
        int GetNumberOfRecorderInstances();
    }
}
