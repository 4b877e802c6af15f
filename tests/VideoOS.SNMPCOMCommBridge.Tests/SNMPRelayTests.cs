/*
 * Tests the SNMP relay against an agent published in the same process over .NET Remoting. A TCP
 * channel on a free loopback port publishes an agent object that wraps a fake manager. The relay
 * connects to that port, fetches the trap XML and sends a keep-alive that the manager counts. A
 * second test checks that the relay returns an empty string before it is connected. A third test
 * calls a non-public OEM resource lookup by reflection against a temporary resources.xml.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Text;
using System.Threading;
using VideoOS.SNMPCOMCommBridge;
using Xunit;

namespace VideoOS.SNMPCOMCommBridge.Tests
{
    public class SNMPRelayTests
    {
        // The agent's manager: the SNMP agent process that hosts it is not part of this project.
        private class TrapManager : ISNMPManager
        {
            /// <summary>
            /// Incremented with Interlocked and read with Volatile.Read, because the keep-alive can
            /// arrive on a remoting thread rather than the test thread.
            /// </summary>
            public int KeepAlives;
            public string ProcessSNMPRequest(string request) { return request; }
            /// <summary>
            /// The test expects this exact string back from GetTrapAsXml, so both sides must change
            /// together.
            /// </summary>
            public string ProcessSNMPTrapRequest() { return "<Traps><Trap Id=\"1\"/></Traps>"; }
            public void AddSNMPTrap(string trapXml) { }
            public void KeepAlive() { Interlocked.Increment(ref KeepAlives); }
        }

        [Fact]
        public void RelayFetchesTrapsAndKeepsAliveThroughTheLocalAgent()
        {
            // Binding to port 0 lets the OS choose a free port. The listener is stopped right away
            // so the remoting channel can bind that same port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // bindTo keeps the channel on loopback only.
            var channel = new TcpChannel(new System.Collections.Hashtable { { "port", port }, { "bindTo", "127.0.0.1" } }, null, null);
            ChannelServices.RegisterChannel(channel, false);
            var manager = new TrapManager();
            var agent = new SNMPAgentRemotingCommObject(manager);
            // Publishes the agent under this object URI on the chosen port; InitRemoting is given
            // only the port, so this URI must be the one the relay looks for.
            RemotingServices.Marshal(agent, "SNMPAgentComm.rem");
            var relay = new SNMPRelay();
            try
            {
                Assert.True(relay.InitRemoting(port));
                Assert.Equal("<Traps><Trap Id=\"1\"/></Traps>", relay.GetTrapAsXml());
                // Polls for the first keep-alive for up to 50 × 100 ms = 5 s.
                for (int i = 0; i < 50 && Volatile.Read(ref manager.KeepAlives) == 0; i++) Thread.Sleep(100);
                // Exactly one keep-alive is expected, so no second one may arrive between the end
                // of the poll and this check.
                Assert.Equal(1, manager.KeepAlives);
            }
            finally
            {
                // The relay is stopped before the agent is disconnected and the channel
                // unregistered. Unregistering frees the port and the channel registration for
                // other tests.
                relay.Stop();
                RemotingServices.Disconnect(agent);
                ChannelServices.UnregisterChannel(channel);
            }
        }

        [Fact]
        public void GetTrapAsXmlIsEmptyBeforeInitRemoting()
        {
            Assert.Equal(string.Empty, new SNMPRelay().GetTrapAsXml());
        }

        /// <summary>
        /// The lookup type is not public, so it is fetched by name from the relay's assembly and
        /// its static method is invoked with the method name spelled as it stands. A
        /// TargetInvocationException is unwrapped so that Assert.Throws sees the real exception
        /// type.
        /// </summary>
        private static string Lookup(string name, string dir)
        {
            var lookup = typeof(SNMPRelay).Assembly.GetType("VideoOS.Common.Import.SimpleOemResourceLookup");
            try
            {
                return (string)lookup.GetMethod("GetRecourceString", new[] { typeof(string), typeof(string) }).Invoke(null, new object[] { name, dir });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        [Fact]
        public void OemResourceLookupDecodesTheFirstStringItemOfTheName()
        {
            // A unique temp folder per run keeps resources.xml files from different runs apart.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "oem-" + Guid.NewGuid().ToString("N"))).FullName;
            Func<string, string> b64 = s => Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
            // Values are Base64 of UTF-8 text. An Int32 item with the same name comes first and a
            // second String item comes last, so the expected result shows the lookup picks the
            // first System.String item and decodes the non-ASCII character.
            File.WriteAllText(Path.Combine(dir, "resources.xml"), "<OemResourcePackage><ResourceItems>"
                + "<ResourceItem Name=\"RecorderServiceName\" Type=\"System.Int32\"><Value>" + b64("number") + "</Value></ResourceItem>"
                + "<ResourceItem Name=\"RecorderServiceName\" Type=\"System.String\"><Value>" + b64("Recording Server æ") + "</Value></ResourceItem>"
                + "<ResourceItem Name=\"RecorderServiceName\" Type=\"System.String\"><Value>" + b64("second") + "</Value></ResourceItem>"
                + "</ResourceItems></OemResourcePackage>");

            Assert.Equal("Recording Server æ", Lookup("RecorderServiceName", dir));
            // An unknown name raises ResourceNotFoundException. A folder without resources.xml
            // raises FileNotFoundException.
            Assert.Throws<VideoOS.Common.Import.ResourceNotFoundException>(() => Lookup("Missing", dir));
            Assert.Throws<FileNotFoundException>(() => Lookup("RecorderServiceName", Path.Combine(dir, "none")));
        }
    }
}
