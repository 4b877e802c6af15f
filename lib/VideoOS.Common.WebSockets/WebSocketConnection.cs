/*
 * Relays an accepted client's messages to its processor and writes the processor's answers back
 * over the same socket. RunAsync first registers this connection as the processor's response
 * target, then reads until the reader yields null or the socket throws. CloseAsync sets a flag so
 * that a close started by this side does not also raise ClientDisconnectedAsync when the read loop
 * ends.
 */
using System;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using VideoOS.Common.EnvironmentServices.WebSockets;

namespace VideoOS.Common.WebSockets
{
    /// <summary>
    /// The server end of one accepted client connection: the client's messages go to the connection's
    /// <see cref="IIncomingServerMessageProcessor{TForward,TReverse}"/>, whose answers are written back.
    /// </summary>
    public class WebSocketConnection<TForward, TReverse> : IMessageProcessor<TReverse>
    {
        private readonly IIncomingServerMessageProcessor<TForward, TReverse> _processor;
        private readonly IWebSocket _webSocket;
        private readonly IWebSocketReader<TForward> _reader;
        private readonly IWebSocketWriter<TReverse> _writer;
        private readonly long _id;
        private readonly ILogger _logger;
        /// <summary>
        /// Set by CloseAsync before any state check; RunAsync reads it after its loop to tell
        /// whether this side closed first.
        /// </summary>
        private bool _closing;

        public WebSocketConnection(IIncomingServerMessageProcessor<TForward, TReverse> processor, IWebSocket webSocket, long id, ILogger logger)
        {
            _processor = processor ?? throw new ArgumentNullException(nameof(processor));
            _webSocket = webSocket ?? throw new ArgumentNullException(nameof(webSocket));
            _reader = WebSocketReader<TForward>.Create(webSocket);
            _writer = WebSocketWriter<TReverse>.Create(webSocket);
            _id = id;
            _logger = logger;
        }

        public Task ProcessMessageAsync(TReverse message, CancellationToken cancellationToken) =>
            _writer.WriteAsync(message, cancellationToken);

        /// <summary>Closes the client's connection (the processor's other end went away).</summary>
        public async Task CloseAsync(CloseStatus closeStatus)
        {
            _closing = true;
            // A close frame can only be sent while the socket is Open or CloseReceived; in any
            // other state the call returns with the flag already set.
            if (_webSocket.State != WebSocketState.Open && _webSocket.State != WebSocketState.CloseReceived)
                return;
            try
            {
                await _webSocket.CloseOutputAsync(closeStatus.CloseStatusCode, closeStatus.CloseDescription, CancellationToken.None).ConfigureAwait(false);
            }
            catch (WebSocketException e)
            {
                _logger?.LogWarning("Connection {0}: closing the client connection failed: {1}", _id, e.Message);
            }
        }

        /// <summary>Hands the connection to the processor and relays the client's messages until the client leaves.</summary>
        public async Task RunAsync(CancellationToken cancellationToken)
        {
            // Registered before the first read so the processor can answer even the first message.
            _processor.SetResponseMessageProcessor(this);
            try
            {
                TForward message;
                // A null message ends the loop; a WebSocketException is logged instead of thrown,
                // so the disconnect handling below still runs.
                while ((message = await _reader.ReadAsync(cancellationToken).ConfigureAwait(false)) != null)
                    await _processor.ProcessMessageAsync(message, cancellationToken).ConfigureAwait(false);
            }
            catch (WebSocketException e)
            {
                _logger?.LogWarning("Connection {0}: the client connection broke: {1}", _id, e.Message);
            }

            // The client left (closed or broke off) unless this side closed first.
            if (!_closing)
            {
                await _processor.ClientDisconnectedAsync().ConfigureAwait(false);
                // Echoes the client's close code, or NormalClosure when the socket holds none;
                // after a broken connection the state is neither Open nor CloseReceived, so
                // CloseAsync sends nothing.
                await CloseAsync(new CloseStatus(_webSocket.CloseStatus ?? WebSocketCloseStatus.NormalClosure, _webSocket.CloseStatusDescription)).ConfigureAwait(false);
            }
        }
    }
}
