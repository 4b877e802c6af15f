/*
 * Runs the CommandAPI service classes inside WebHandlerHost's Program.Serve and checks the
 * returned response string, whose first line starts with "HTTP" and a status code. Each test
 * writes a temporary config whose only setting, ServerPort, points at a loopback port. With
 * nothing listening there, both services answer with a SOAP server fault. With a WCF ServerService
 * hosted on that port, each call is expected to ask the port lookup once. Without a config, the
 * call fails with ArgumentNullException before reaching any server.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using VideoOS.Server.Webservice.Shared;
using VideoOS.Server.CommandAPI.WebService;
using WebHandlerHost;
using Xunit;

namespace VideoOS.Server.CommandAPI.WebService.Tests
{
    public class CommandServiceTests
    {
        /// <summary>
        /// The service is loaded by its assembly's file path and full type name, and the call names
        /// are passed as the trailing arguments.
        /// </summary>
        private static string Serve(Type service, string config, params string[] call) =>
            Program.Serve(new Uri(service.Assembly.CodeBase).LocalPath, service.FullName, "", config, null, 80, call);

        [Fact]
        public void UnreachableManagementServerBecomesASoapServerFault()
        {
            // Binding to port 0 picks a free port, and stopping the listener releases it, so
            // connections there should be refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string config = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(config, "<?xml version=\"1.0\"?><configuration><appSettings><add key=\"ServerPort\" value=\"" + port + "\" /></appSettings></configuration>");
            try
            {
                // Both service types must turn the unreachable server into the same "HTTP 500 SOAP
                // fault Server:" answer rather than a plain exception.
                Assert.StartsWith("HTTP 500 SOAP fault Server:", Serve(typeof(ServerCommandService), config, "GetVersion"));
                Assert.StartsWith("HTTP 500 SOAP fault Server:", Serve(typeof(ServiceRegistrationService), config, "GetServices"));
            }
            finally
            {
                File.Delete(config);
            }
        }

        /// <summary>The management server's server service, as far as the port lookup asks it.</summary>
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        private class ServerService : IServerWebService
        {
            /// <summary>
            /// Because the service is registered as a single instance, this counter adds up across
            /// both Serve calls.
            /// </summary>
            public int PortQueries;
            /// <summary>
            /// Throwing here makes an unexpected ValidateToken call show up as a fault instead of
            /// passing quietly.
            /// </summary>
            public string ValidateToken(out string password, string token, string hostAddress) => throw new FaultException("not asked");
            public int GetVmoServerPort() { PortQueries++; return 1; }
        }

        [Fact]
        public void EachCallLooksUpTheCommandServicePortAtTheManagementServer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string config = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(config, "<?xml version=\"1.0\"?><configuration><appSettings><add key=\"ServerPort\" value=\"" + port + "\" /></appSettings></configuration>");
            var service = new ServerService();
            // The host listens at /ManagementServer/ServerService.svc on the port named in the
            // config, which is where the services look up the port.
            var host = new ServiceHost(service, new Uri("http://localhost:" + port + "/ManagementServer/ServerService.svc"));
            host.AddServiceEndpoint(typeof(IServerWebService), new BasicHttpBinding(), "");
            host.Open();
            try
            {
                // What follows the lookup (the caller's Windows identity as headers, then the call) depends on the platform.
                Serve(typeof(ServerCommandService), config, "GetVersion");
                Serve(typeof(ServiceRegistrationService), config, "GetServices");
                // Two calls giving two queries shows the port is looked up on every call, not
                // cached.
                Assert.Equal(2, service.PortQueries);
            }
            finally
            {
                host.Close();
                File.Delete(config);
            }
        }

        [Fact]
        public void MissingServerPortSettingFailsBeforeAnyCall()
        {
            // A null config means ServerPort is absent, and the failure arrives as HTTP 500
            // carrying the exception type.
            Assert.StartsWith("HTTP 500 System.ArgumentNullException", Serve(typeof(ServiceRegistrationService), null, "GetServices"));
        }
    }
}
