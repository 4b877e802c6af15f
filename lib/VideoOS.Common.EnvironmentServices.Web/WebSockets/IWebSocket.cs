using System;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using VideoOS.Common.EnvironmentServices.Web;

namespace VideoOS.Common.EnvironmentServices.WebSockets
{
    /// <summary>A WebSocket (either end) behind an interface, so callers can be handed another one.</summary>
    public interface IWebSocket : IDisposable
    {
        WebSocketState State { get; }
        WebSocketCloseStatus? CloseStatus { get; }
        string CloseStatusDescription { get; }
        Task<WebSocketReceiveResult> ReceiveAsync(ArraySegment<byte> buffer, CancellationToken cancellationToken);
        Task SendAsync(ArraySegment<byte> buffer, WebSocketMessageType messageType, bool endOfMessage, CancellationToken cancellationToken);
        /// <summary>Sends the close frame without waiting for the other end's (a pending receive gets it).</summary>
        Task CloseOutputAsync(WebSocketCloseStatus closeStatus, string statusDescription, CancellationToken cancellationToken);
    }

    /// <summary>
    /// A client WebSocket whose connect does not throw on a refused handshake: the server's HTTP answer
    /// (null when none came) and the error are kept instead.
    /// </summary>
    public interface IClientWebSocketWithConnectionResponse : IWebSocket
    {
        Task ConnectAsync(Uri uri, CancellationToken cancellationToken);
        IHttpResponseMessage ConnectionResponse { get; }
        WebSocketException Exception { get; }
    }
}
