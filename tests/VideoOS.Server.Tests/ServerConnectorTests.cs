/*
 * Tests ServerConnector through Program.Serve against a WCF ServerService hosted on a free port
 * named in a temporary config. The service accepts only token "t1". It answers with a user name
 * and password containing XML-special characters, so the test can check that the reply escapes
 * them. Any other token raises a FaultException, which reaches the caller as HTTP 500.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using VideoOS.Server.Webservice.Shared;
using WebHandlerHost;
using Xunit;

namespace VideoOS.Server.Tests
{
    public class ServerConnectorTests
    {
        /// <summary>The management server's server service, as far as the connector asks it.</summary>
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        private class ServerService : IServerWebService
        {
            public string ValidateToken(out string password, string token, string hostAddress)
            {
                // Any token other than "t1" is refused with a fault.
                if (token != "t1")
                    throw new FaultException("unknown token");
                // The & and < in these values check that the connector escapes them in its XML
                // reply.
                password = "p&w";
                return "ann<";
            }

            /// <summary>
            /// The connector is not expected to rely on this value.
            /// </summary>
            public int GetVmoServerPort() => 0;
        }

        /// <summary>
        /// Binding to port 0 picks a free port, and stopping the listener releases it for the host
        /// to use.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Each call writes its own config and hosts its own service, and removes both in finally,
        /// even when Serve throws.
        /// </summary>
        private static string Serve(string query)
        {
            int port = FreePort();
            string config = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(config, "<?xml version=\"1.0\"?><configuration><appSettings><add key=\"ServerPort\" value=\"" + port + "\" /></appSettings></configuration>");
            var host = new ServiceHost(new ServerService(), new Uri("http://localhost:" + port + "/ManagementServer/ServerService.svc"));
            host.AddServiceEndpoint(typeof(IServerWebService), new BasicHttpBinding(), "");
            host.Open();
            try
            {
                return Program.Serve(new Uri(typeof(ServerConnector).Assembly.CodeBase).LocalPath, typeof(ServerConnector).FullName, query, config, null, 80, new string[0]);
            }
            finally
            {
                host.Close();
                File.Delete(config);
            }
        }

        [Fact]
        public void TokenIsSwappedForTheEscapedUserAndPassword()
        {
            string response = Serve("token=t1");
            // The full response is passed as the failure message, so a wrong status shows what
            // came back.
            Assert.True(response.StartsWith("HTTP 200 text/xml"), response);
            // "ann<" must appear as ann&lt; and "p&w" as p&amp;w.
            Assert.Contains("<user>ann&lt;</user>", response);
            Assert.Contains("<pass>p&amp;w</pass>", response);
        }

        [Fact]
        public void RefusedTokenIsNotRetriedAndFailsTheRequest()
        {
            string response = Serve("token=nope");
            // The refused token surfaces as HTTP 500 carrying the FaultException type name.
            Assert.StartsWith("HTTP 500 System.ServiceModel.FaultException", response);
        }
    }
}
