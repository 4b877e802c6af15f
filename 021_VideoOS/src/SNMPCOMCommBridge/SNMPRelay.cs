using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Threading;
using VideoOS.Common.Import;
using VideoOS.Import.ServiceController;

namespace VideoOS.SNMPCOMCommBridge
{
    /// <summary>
    /// Public COM interface for the Recorder to make SNMP communication.
    /// </summary>
    [Guid("F53901E9-9019-4509-A997-05684B02A39B")]
    [ProgId("VideoOSRecorder.SNMPRelay")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class SNMPRelay : IRecorderSNMPRelay
    {
        private ISNMPAgentRemotingComm _service;
        private bool initDone;
        private Timer _keepAliveTimer;

        /// <summary>
        /// This value holds only until InitRemoting overwrites it, and InitRemoting always does
        /// before connecting.
        /// </summary>
        private int _port = 6474;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SNMPRelay()
        {
        }

        /// <summary>
        /// Gets the number of running recorder instances.
        /// </summary>
        /// <returns>Number of recorder instances.</returns>
        public int GetNumberOfRecorderInstances()
        {
            int retVal = 0;
            try
            {
                string serviceDisplayName = SimpleOemResourceLookup.GetRecourceString("RecorderServiceName");
                ServiceController[] services = ServiceController.GetServices();
                foreach (ServiceController controller in services)
                {
                    // The match is a prefix match on the display name, so every service whose name
                    // starts with the resource value is counted. The comparison is
                    // culture-sensitive and case-sensitive.
                    if (controller.DisplayName.StartsWith(serviceDisplayName))
                    {
                        retVal += 1;
                    }
                }
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch
            {
            }
            return retVal;
        }

        /// <summary>
        /// Keep alive thread, for good measure.
        /// </summary>
        /// <param name="state">Not used.</param>
        private void KeepAliveThread(Object state)
        {
            try
            {
                if (_service != null)
                {
                    // Keep-alive failures are swallowed so that a missing agent does not end the
                    // timer callback with an unhandled exception.
                    _service.KeepAlive();
                }
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Initializes the remoting communication, and automatically setup keep-alive timer.
        /// </summary>
        /// <param name="remotingPort">Port number for remoting connection.</param>
        /// <returns>True if connection was setup.</returns>
        public bool InitRemoting(int remotingPort)
        {
            // The port is stored even when a connection already exists, but it is used only on the
            // first successful call, because later calls skip the connect.
            _port = remotingPort;
            if (!initDone)
            {
                try
                {
                    if (Socket.OSSupportsIPv4)
                    {
                        // Activator.GetObject only builds a proxy and does not contact the agent,
                        // so this succeeds even when the agent is not running. A true return value
                        // does not mean the agent is reachable.
                        _service = (ISNMPAgentRemotingComm)System.Activator.GetObject(typeof(ISNMPAgentRemotingComm), string.Format("tcp://127.0.0.1:{0}/{1}", _port, SharedSettings.SNMPAgentRemotingObjectName));
                    }
                    else
                    {
                        _service = (ISNMPAgentRemotingComm)System.Activator.GetObject(typeof(ISNMPAgentRemotingComm), string.Format("tcp://[::1]:{0}/{1}", _port, SharedSettings.SNMPAgentRemotingObjectName));
                    }
                    // A due time of 0 sends the first keep-alive at once, and after that one every
                    // 60000 ms.
                    _keepAliveTimer = new Timer(KeepAliveThread, null, 0, 60000);
                    initDone = true;
                }
                catch (OutOfMemoryException)
                {
                    throw;
                }
                catch
                {
                }
            }
            return initDone;
        }

        /// <summary>
        /// Stops the remoting.
        /// </summary>
        public void Stop()
        {
            // Stop only ends the keep-alives. The proxy and initDone stay set, so a later
            // InitRemoting call does not restart the timer.
            if (_keepAliveTimer != null)
            {
                _keepAliveTimer.Dispose();
            }
        }

        /// <summary>
        /// Gets the trap as an Xml string.
        /// </summary>
        /// <returns>Xml string representing a collection of current traps.</returns>
        public string GetTrapAsXml()
        {
            string retVal = string.Empty;
            try
            {
                // If InitRemoting has not succeeded, _service is null, the NullReferenceException
                // is swallowed, and an empty string is returned.
                retVal = _service.GetTrapAsXml();
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch
            {
            }
            return retVal;
        }
    }
}
