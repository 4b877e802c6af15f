using System;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using VideoOS.Common.EnvironmentServices.WebSockets;

namespace VideoOS.Common.WebSockets
{
    public interface IWebSocketClient<in TOut> : IDisposable
    {
        /// <summary>Reads the server's messages until it closes or <see cref="DisconnectAsync"/> is called.</summary>
        Task RunAsync(CancellationToken cancellationToken);
        Task DisconnectAsync();
        /// <summary>How the server closed the connection (Empty while open or when it just went away).</summary>
        CloseStatus CloseStatus { get; }
    }

    /// <summary>
    /// The client end of a connected WebSocket: messages handed to it are written to the server, and the
    /// server's messages go to the processor it was created with.
    /// </summary>
    public class WebSocketClient<TIn, TOut> : IWebSocketClient<TOut>, IMessageProcessor<TOut>
    {
        private readonly IMessageProcessor<TIn> _processor;
        private readonly IWebSocket _webSocket;
        private readonly IWebSocketReader<TIn> _reader;
        private readonly IWebSocketWriter<TOut> _writer;
        private readonly long _id;
        private readonly ILogger _logger;

        public WebSocketClient(IMessageProcessor<TIn> processor, IWebSocket webSocket, IWebSocketReader<TIn> reader,
            IWebSocketWriter<TOut> writer, long id, ILogger logger)
        {
            _processor = processor ?? throw new ArgumentNullException(nameof(processor));
            _webSocket = webSocket ?? throw new ArgumentNullException(nameof(webSocket));
            _reader = reader;
            _writer = writer;
            _id = id;
            _logger = logger;
        }

        public CloseStatus CloseStatus { get; private set; } = new CloseStatus(WebSocketCloseStatus.Empty, null);

        public Task ProcessMessageAsync(TOut message, CancellationToken cancellationToken) =>
            _writer.WriteAsync(message, cancellationToken);

        public async Task RunAsync(CancellationToken cancellationToken)
        {
            try
            {
                TIn message;
                while ((message = await _reader.ReadAsync(cancellationToken).ConfigureAwait(false)) != null)
                    await _processor.ProcessMessageAsync(message, cancellationToken).ConfigureAwait(false);
                // The server's close frame came: answer it so the closing handshake completes.
                if (_webSocket.State == WebSocketState.CloseReceived)
                    await _webSocket.CloseOutputAsync(_webSocket.CloseStatus ?? WebSocketCloseStatus.NormalClosure, _webSocket.CloseStatusDescription, cancellationToken).ConfigureAwait(false);
            }
            catch (WebSocketException e)
            {
                _logger?.LogWarning("Connection {0}: the server connection broke: {1}", _id, e.Message);
            }
            CloseStatus = new CloseStatus(_webSocket.CloseStatus ?? WebSocketCloseStatus.Empty, _webSocket.CloseStatusDescription);
        }

        public async Task DisconnectAsync()
        {
            if (_webSocket.State != WebSocketState.Open)
                return;
            try
            {
                await _webSocket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None).ConfigureAwait(false);
            }
            catch (WebSocketException e)
            {
                _logger?.LogWarning("Connection {0}: closing the server connection failed: {1}", _id, e.Message);
            }
        }

        public void Dispose()
        {
        }
    }
}
