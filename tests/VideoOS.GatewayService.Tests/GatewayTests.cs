/*
 * Tests the API gateway's WebSocket relay end to end. Upstream runs one local web app that plays
 * the management server's well-known URIs, the identity provider, the service registration
 * endpoint and the event server. Gateway starts the gateway's own Program on Kestrel, with its
 * management server address pointed at Upstream. When a client connects, the gateway reads the
 * well-known URIs, gets a token from the identity provider with its registration id and secret,
 * asks the registration service for the event server address, and relays the WebSocket there. A
 * fault string passed to Upstream, or a missing secret, breaks one of those steps, and the theory
 * checks the HTTP status and JSON error the gateway answers with. A further test checks that the
 * OEM resource file is read and is refused once its text is changed.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.AccessControl;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using VideoOS.GatewayService.Utilities.Oem;
using VideoOS.GatewayService.WebSocketProxy;
using VideoOS.Utilities.OemResource;
using Xunit;

namespace VideoOS.GatewayService.Tests
{
    public class GatewayTests
    {
        [Fact]
        public async Task RelaysClientToEventServerWithTokenAndHeaders()
        {
            await using var upstream = await Upstream.StartAsync();
            // The gateway is built after upstream, because its configuration needs upstream's
            // address.
            await using var gateway = new Gateway(upstream, new TestSecretHandler("s3cret"));

            using var client = new ClientWebSocket();
            client.Options.SetRequestHeader("Authorization", "Bearer client-token");
            await client.ConnectAsync(new Uri($"ws://localhost:{gateway.Port}/api/ws/events/v1"), CancellationToken.None);

            // The event server saw the client's own Authorization header; the registration service saw the gateway's token.
            Assert.Equal("auth:Bearer client-token", await ReceiveAsync(client));
            // Upstream records the token request body and the registration call's Authorization
            // header, so both can be checked once the connection is open.
            Assert.Equal("Bearer " + upstream.IssuedToken, upstream.RegistrationAuthorization);
            // The token request is form-encoded and carries the registration id set in Gateway and
            // the secret from TestSecretHandler.
            Assert.Contains("client_id=6f1c2a4e-3b7d-4e59-9a2f-1d0c8b7e5a31", upstream.TokenRequest);
            Assert.Contains("client_secret=s3cret", upstream.TokenRequest);

            // The event server echoes each text message back unchanged.
            await SendAsync(client, "hello");
            Assert.Equal("hello", await ReceiveAsync(client));

            // The event server closing ends the client's connection with its reason.
            await SendAsync(client, "close");
            // "close" makes the event server close with the reason "bye". ReceiveAsync returns
            // null for the close frame, and the gateway prefixes the reason it passes on.
            Assert.Null(await ReceiveAsync(client));
            Assert.Equal("Event Server Responded: bye", client.CloseStatusDescription);
        }

        [Theory]
        [InlineData("no-secret", HttpStatusCode.InternalServerError, "IDP secret is invalid")]
        [InlineData("idp-refuses", HttpStatusCode.Unauthorized, "not authorized")]
        [InlineData("no-event-server", HttpStatusCode.BadGateway, "Unable to obtain Event Server address")]
        [InlineData("event-server-refuses", HttpStatusCode.Forbidden, "Forbidden")]
        [InlineData("event-server-down", HttpStatusCode.ServiceUnavailable, "Unable to connect to Event Server")]
        public async Task RefusesWithStatusAndJsonError(string fault, HttpStatusCode expected, string text)
        {
            await using var upstream = await Upstream.StartAsync(fault);
            // For "no-secret" the handler reports no stored secret, which the gateway answers with
            // 500. All other faults are set up inside Upstream.
            await using var gateway = new Gateway(upstream, new TestSecretHandler(fault == "no-secret" ? null : "s3cret"));

            using var http = new HttpClient();
            var request = new HttpRequestMessage(HttpMethod.Get, $"http://localhost:{gateway.Port}/api/ws/events/v1");
            // The upgrade headers are added by hand, so a plain HttpClient can read the status and
            // body of a refused upgrade.
            request.Headers.Connection.Add("Upgrade");
            request.Headers.Upgrade.Add(new System.Net.Http.Headers.ProductHeaderValue("websocket"));
            request.Headers.Add("Sec-WebSocket-Version", "13");
            request.Headers.Add("Sec-WebSocket-Key", Convert.ToBase64String(Guid.NewGuid().ToByteArray()));
            using var response = await http.SendAsync(request);

            var body = await response.Content.ReadAsStringAsync();
            // The body is the failure message, so a wrong status shows what the gateway said.
            Assert.True(expected == response.StatusCode, body);
            // Every error body starts with the same JSON prefix holding the numeric status, for
            // example 502 for no-event-server.
            Assert.StartsWith("{\"error\":{\"httpCode\":" + (int)expected + ",\"details\":[{\"errorText\":\"Api Gateway error: ", body);
            Assert.Contains(text, body);
        }

        [Fact]
        public void OemResourceReadsSignedFileAndRefusesChangedOne()
        {
            // The constructor reads resources.xml from the application folder. The short company
            // name comes from that file, and the data path ends with that name followed by the
            // product folder.
            var oem = new GatewayServiceOemResource();
            Assert.Equal("Northwind", oem.CompanyNameShort);
            Assert.EndsWith(Path.Combine("Northwind", "API Gateway"), new DataLocationProvider(oem).AbsolutePath);

            var path = Path.Combine(AppContext.BaseDirectory, "resources.xml");
            var original = File.ReadAllText(path);
            try
            {
                // Changing one value in the file must make the constructor throw
                // InvalidOemResourceException. The finally block writes the original text back so
                // that later tests read a valid file.
                File.WriteAllText(path, original.Replace(">Northwind<", ">Contoso<"));
                Assert.Throws<InvalidOemResourceException>(() => new GatewayServiceOemResource());
            }
            finally
            {
                File.WriteAllText(path, original);
            }
        }

        private static Task SendAsync(ClientWebSocket socket, string text) =>
            socket.SendAsync(Encoding.UTF8.GetBytes(text), WebSocketMessageType.Text, true, CancellationToken.None);

        private static async Task<string> ReceiveAsync(WebSocket socket)
        {
            // One ReceiveAsync into a 4096-byte buffer reads a single frame of at most that size,
            // which fits the short texts these tests send.
            var buffer = new byte[4096];
            // The 20-second timeout turns a hang into a cancelled receive that fails the test.
            using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(20));
            var result = await socket.ReceiveAsync(buffer, timeout.Token);
            // A close frame returns null, which callers treat as the end of the connection.
            return result.MessageType == WebSocketMessageType.Close ? null : Encoding.UTF8.GetString(buffer, 0, result.Count);
        }

        private static int FreePort()
        {
            // Port 0 lets the OS pick a free port, which is released again for the caller to bind.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>The registration's secret (the real handler protects it with Windows' ProtectedData, which .NET has on Windows only).</summary>
        private sealed class TestSecretHandler : ISecretHandlerCheckExt
        {
            private readonly string _secret;
            public TestSecretHandler(string secret) => _secret = secret;
            /// <summary>
            /// No temporary secret ever exists. SecretExists depends only on whether a secret
            /// string was given, which is how the "no-secret" case is produced.
            /// </summary>
            public bool TempSecretExists() => false;
            public bool SecretExists() => _secret != null;
            public void EnsureUserEncryptedSecret() { }
            public char[] ReadSecret() => _secret.ToCharArray();
            public void WriteSecret(byte[] secret, FileSystemAccessRule accessRule) { }
            public void Dispose() { }
        }

        private sealed class TestDataLocation : IDataLocation
        {
            /// <summary>
            /// Each instance creates its own fresh temporary folder, so gateway data goes there.
            /// </summary>
            public string AbsolutePath { get; } = Directory.CreateTempSubdirectory("gateway").FullName;
        }

        /// <summary>The gateway's own Program on a local port, its management server pointed at the upstream listener.</summary>
        private sealed class Gateway : WebApplicationFactory<Program>
        {
            private readonly Upstream _upstream;
            private readonly ISecretHandlerCheckExt _secretHandler;

            /// <summary>
            /// The fields are set before StartServer, because starting the host runs
            /// ConfigureWebHost, which reads them. UseKestrel with the chosen port makes the
            /// factory listen on a real socket, so ClientWebSocket and HttpClient can connect to
            /// it.
            /// </summary>
            public Gateway(Upstream upstream, ISecretHandlerCheckExt secretHandler)
            {
                _upstream = upstream;
                _secretHandler = secretHandler;
                Port = FreePort();
                UseKestrel(Port);
                StartServer();
            }

            public int Port { get; }

            protected override void ConfigureWebHost(IWebHostBuilder builder)
            {
                // The management server cluster's destination becomes Upstream's address. The
                // registration id set here is the one the token request is checked for.
                builder.UseSetting("ReverseProxy:Clusters:managementserver:Destinations:hostname:Address", _upstream.Address);
                builder.UseSetting("ClientRegistration:RegistrationId", "6f1c2a4e-3b7d-4e59-9a2f-1d0c8b7e5a31");
                // ConfigureTestServices runs after the app's own registrations, so these
                // singletons replace the secret handler and data location the app would use.
                builder.ConfigureTestServices(services =>
                {
                    services.AddSingleton(_secretHandler);
                    services.AddSingleton<IDataLocation, TestDataLocation>();
                });
            }
        }

        /// <summary>
        /// Management server (well-known URIs, service registration SOAP), identity server and event
        /// server WebSocket (one port above the registered one) on 127.0.0.1.
        /// </summary>
        private sealed class Upstream : IAsyncDisposable
        {
            private WebApplication _app;
            private string _fault;

            public string Address { get; private set; }
            /// <summary>
            /// A JWT that expires an hour after creation. The test compares it only as the string
            /// the registration call should carry.
            /// </summary>
            public string IssuedToken { get; } = new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(expires: DateTime.UtcNow.AddHours(1)));
            public string TokenRequest { get; private set; }
            public string RegistrationAuthorization { get; private set; }

            public static async Task<Upstream> StartAsync(string fault = null)
            {
                var upstream = new Upstream { _fault = fault };
                int port;
                // The app also listens on port + 1, so 65535 is skipped to keep that second port
                // valid.
                do port = FreePort(); while (port == 65535);
                upstream.Address = $"http://127.0.0.1:{port}/";
                var builder = WebApplication.CreateBuilder();
                // Both addresses serve the same routes, so the event server route answers on
                // either port.
                builder.WebHost.UseUrls(upstream.Address, $"http://127.0.0.1:{port + 1}/");
                var app = builder.Build();
                app.UseWebSockets();
                // The well-known URIs send the gateway to the identity provider under this same
                // address.
                app.MapGet("/managementserver/.Well-known/uris", () => Results.Json(new { IdentityProvider = upstream.Address + "IDP" }));
                app.MapPost("/IDP/connect/token", upstream.TokenAsync);
                app.MapPost("/ManagementServer/ServiceRegistrationServiceOAuth.svc", upstream.Registrations);
                app.Map("/ws/events/v1", upstream.EventServerAsync);
                await app.StartAsync();
                upstream._app = app;
                return upstream;
            }

            private async Task TokenAsync(HttpContext context)
            {
                // The whole form body is kept so the test can check the client id and secret it
                // carried.
                TokenRequest = await new StreamReader(context.Request.Body).ReadToEndAsync();
                // For idp-refuses the token endpoint answers 400 with invalid_client, which the
                // gateway turns into 401. Otherwise it returns the issued token.
                if (_fault == "idp-refuses")
                    context.Response.StatusCode = 400;
                await context.Response.WriteAsJsonAsync(_fault == "idp-refuses" ? new { error = "invalid_client" } : (object)new { access_token = IssuedToken });
            }

            private IResult Registrations(HttpContext context)
            {
                // The registration call's Authorization header is kept so the test can compare it
                // with the issued token.
                RegistrationAuthorization = context.Request.Headers.Authorization;
                // Normally the registered event server uses Upstream's own port. For
                // event-server-down it is two above, where this app does not listen, so the
                // gateway cannot connect and answers 503.
                var eventServerPort = new Uri(Address).Port + (_fault == "event-server-down" ? 2 : 0);
                // For no-event-server the result holds no ServiceInfo, so the gateway finds no
                // event server address and answers 502.
                var service = _fault == "no-event-server" ? "" :
                    "<a:ServiceInfo><a:type>08ab8f23-9aef-4298-9caa-f39259fe7cda</a:type><a:uri xmlns:b=\"http://schemas.microsoft.com/2003/10/Serialization/Arrays\">" +
                    $"<b:string>http://127.0.0.1:{eventServerPort}/</b:string></a:uri></a:ServiceInfo>";
                return Results.Text("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" +
                    "<GetServicesResponse xmlns=\"http://schemas.videoos/ServiceRegistrationService/2008/06/Vmo/01\">" +
                    "<GetServicesResult xmlns:a=\"http://videoos.net/2/XProtectCSServiceRegistration\">" + service +
                    "</GetServicesResult></GetServicesResponse></s:Body></s:Envelope>", "text/xml; charset=utf-8");
            }

            private async Task EventServerAsync(HttpContext context)
            {
                // A refusing event server, or any request that is not a WebSocket upgrade, gets
                // 403, which the gateway reports as Forbidden.
                if (_fault == "event-server-refuses" || !context.WebSockets.IsWebSocketRequest)
                {
                    context.Response.StatusCode = 403;
                    return;
                }

                using var socket = await context.WebSockets.AcceptWebSocketAsync();
                // The first message reports the Authorization header the event server received, so
                // the test sees which token reached it.
                await socket.SendAsync(Encoding.UTF8.GetBytes("auth:" + context.Request.Headers.Authorization), WebSocketMessageType.Text, true, CancellationToken.None);
                string message;
                // Echoes messages until a close frame arrives (null) or the text "close".
                while ((message = await ReceiveAsync(socket)) != null && message != "close")
                    await socket.SendAsync(Encoding.UTF8.GetBytes(message), WebSocketMessageType.Text, true, CancellationToken.None);
                if (message == "close")
                {
                    // Sends the close with reason "bye", then waits for the peer's close frame to
                    // complete the closing handshake.
                    await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "bye", CancellationToken.None);
                    await ReceiveAsync(socket);
                }
            }

            /// <summary>
            /// Stops the upstream app and releases both of its ports.
            /// </summary>
            public async ValueTask DisposeAsync() => await _app.DisposeAsync();
        }
    }
}
