/*
 * Adapts .NET's WebSocket classes to IWebSocket: the base wrapper hands state, receive, send,
 * close and dispose straight to the inner socket. ClientWebSocket creates a fresh System.Net
 * client so its Options can be set before connecting. ClientWebSocketWithConnectionResponse then
 * wraps that same inner client, connects it and keeps the handshake's HTTP status. Because both
 * wrappers share one inner socket, options set through the first apply to the connect made by the
 * second.
 */
using System;
using System.Net.Http;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using VideoOS.Common.EnvironmentServices.Web;
using VideoOS.Common.EnvironmentServices.WebSockets;

namespace VideoOS.Common.WebSockets.Net7
{
    /// <summary>A System.Net.WebSockets.WebSocket (either end) as an <see cref="IWebSocket"/>.</summary>
    public class WebSocket : IWebSocket
    {
        /// <summary>
        /// A null socket throws here, so every member below can use InnerWebSocket without a check.
        /// </summary>
        protected WebSocket(System.Net.WebSockets.WebSocket webSocket) =>
            InnerWebSocket = webSocket ?? throw new ArgumentNullException(nameof(webSocket));

        /// <summary>Wraps a socket that a server accepted.</summary>
        public static IWebSocket Create(System.Net.WebSockets.WebSocket webSocket) => new WebSocket(webSocket);

        protected internal System.Net.WebSockets.WebSocket InnerWebSocket { get; }

        public WebSocketState State => InnerWebSocket.State;
        public WebSocketCloseStatus? CloseStatus => InnerWebSocket.CloseStatus;
        public string CloseStatusDescription => InnerWebSocket.CloseStatusDescription;

        public Task<WebSocketReceiveResult> ReceiveAsync(ArraySegment<byte> buffer, CancellationToken cancellationToken) =>
            InnerWebSocket.ReceiveAsync(buffer, cancellationToken);

        public Task SendAsync(ArraySegment<byte> buffer, WebSocketMessageType messageType, bool endOfMessage, CancellationToken cancellationToken) =>
            InnerWebSocket.SendAsync(buffer, messageType, endOfMessage, cancellationToken);

        public Task CloseOutputAsync(WebSocketCloseStatus closeStatus, string statusDescription, CancellationToken cancellationToken) =>
            InnerWebSocket.CloseOutputAsync(closeStatus, statusDescription, cancellationToken);

        /// <summary>
        /// Disposes the inner socket; two wrappers built on the same client share it, so disposing
        /// either one ends the connection for both.
        /// </summary>
        public void Dispose() => InnerWebSocket.Dispose();
    }

    /// <summary>A System.Net.WebSockets.ClientWebSocket, its options open to set request headers before connecting.</summary>
    public class ClientWebSocket : WebSocket
    {
        public ClientWebSocket() : base(new System.Net.WebSockets.ClientWebSocket())
        {
        }

        /// <summary>
        /// The cast holds because the only constructor passes a new System.Net ClientWebSocket to
        /// the base.
        /// </summary>
        internal System.Net.WebSockets.ClientWebSocket Client => (System.Net.WebSockets.ClientWebSocket)InnerWebSocket;

        public ClientWebSocketOptions Options => Client.Options;
    }

    /// <summary>
    /// Connects with .NET 7's response details on: a refused handshake leaves the server's status in
    /// <see cref="ConnectionResponse"/> (null when no HTTP answer came) and the error in <see cref="Exception"/>.
    /// </summary>
    public class ClientWebSocketWithConnectionResponse : WebSocket, IClientWebSocketWithConnectionResponse
    {
        private readonly System.Net.WebSockets.ClientWebSocket _client;

        /// <summary>
        /// Takes the given wrapper's inner client itself, so both wrappers drive one connection and
        /// the options already set on clientWebSocket take effect here.
        /// </summary>
        public ClientWebSocketWithConnectionResponse(ClientWebSocket clientWebSocket) : base(clientWebSocket.Client) =>
            _client = clientWebSocket.Client;

        public IHttpResponseMessage ConnectionResponse { get; private set; }
        public WebSocketException Exception { get; private set; }

        public async Task ConnectAsync(Uri uri, CancellationToken cancellationToken)
        {
            // Set before connecting so the client keeps the handshake's HTTP status even when the
            // server refuses the upgrade.
            _client.Options.CollectHttpResponseDetails = true;
            try
            {
                await _client.ConnectAsync(uri, cancellationToken).ConfigureAwait(false);
            }
            catch (WebSocketException e)
            {
                // A WebSocketException is kept rather than thrown, so callers check Exception and
                // ConnectionResponse after the await. Cancellation and any other exception still
                // propagate and skip the status step below.
                Exception = e;
            }

            // Zero means no HTTP answer arrived, so ConnectionResponse stays null; any status that
            // did come is wrapped, whether the upgrade was accepted or refused.
            if (_client.HttpStatusCode != 0)
                ConnectionResponse = new HttpResponseMessageWrapper(new HttpResponseMessage(_client.HttpStatusCode));
        }
    }
}
