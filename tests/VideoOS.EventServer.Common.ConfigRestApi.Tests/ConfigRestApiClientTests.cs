/*
 * Tests the generated config REST API client against a local ConfigRestApiServer that checks a
 * bearer token. StartServer picks a free loopback port and starts the server with the expected
 * token. Each test then builds a client from the server's base URI and a delegate that supplies
 * the token. The first test reads, updates and deletes an item and a monitor, then expects 404 for
 * the deleted item. The second shows that a wrong token gets 401 with an error message.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using VideoOS.EventServer.Common.ConfigRestApi.Client;
using VideoOS.ManagementServer.ConfigRestApi;
using Xunit;

namespace VideoOS.EventServer.Common.ConfigRestApi.Tests
{
    public class ConfigRestApiClientTests
    {
        private static ConfigRestApiServer StartServer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // The port found above is released before the server binds it.
            var server = new ConfigRestApiServer(port, "token");
            server.Start();
            return server;
        }

        [Fact]
        public async Task ItemsAndMonitors_ReadUpdateDelete_WithBearerToken()
        {
            Guid kind = Guid.NewGuid(), item = Guid.NewGuid(), monitor = Guid.NewGuid();
            using (var server = StartServer())
            {
                server.AddItem(kind, item, "Door 1");
                server.AddMonitor(monitor, "Monitor 1");
                // The token is given as a function, so the client obtains it through the delegate
                // and not as a fixed string.
                var client = ConfigRestApiClientFactory.CreateInstance(server.BaseUri, () => "token");

                Assert.Equal("Door 1", (string)(await client.GetOnemipItemsInAmipKindsAsync(kind, item)).Data["name"]);
                // Besides the typed Name, the response keeps a tasks entry among the properties
                // the model does not define.
                var read = await client.GetmonitorsByIdAsync(monitor, "a,b");
                Assert.Equal("Monitor 1", read.Data.Name);
                Assert.True(read.AdditionalProperties.ContainsKey("tasks"));
                Assert.Equal("Wall", (await client.PutmonitorsByIdAsync(monitor, new Monitors { Name = "Wall" })).Data.Name);
                Assert.Equal("Success", (await client.DeletemipKindsByIdmipItemsAsync(kind, item)).State);

                // After the delete, the same lookup throws ApiException<Error404>, whose
                // StatusCode is 404.
                var gone = await Assert.ThrowsAsync<ApiException<Error404>>(() => client.GetOnemipItemsInAmipKindsAsync(kind, item));
                Assert.Equal(404, gone.StatusCode);
            }
        }

        [Fact]
        public async Task WrongToken_IsUnauthorized()
        {
            using (var server = StartServer())
            {
                var client = ConfigRestApiClientFactory.CreateInstance(server.BaseUri, () => "other");
                var error = await Assert.ThrowsAsync<ApiException<Error401>>(() => client.GetmonitorsByIdAsync(Guid.NewGuid()));
                // The 401 body is read into Error401, whose Error text is checked.
                Assert.Equal("Missing or invalid bearer token", error.Result.Error);
            }
        }
    }
}
