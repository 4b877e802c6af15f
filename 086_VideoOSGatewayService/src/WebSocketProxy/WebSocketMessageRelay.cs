/*
 * Forwards one proxied WebSocket connection to the event server. ValidateClientAsync must run
 * first: it opens an outgoing socket carrying the incoming request's headers minus the handshake
 * ones, and turns the server's handshake answer into an HTTP status for the incoming side.
 * SetResponseMessageProcessor then wraps that socket in a client that sends forward messages
 * through ProcessMessageAsync and feeds server messages to the given processor in a background
 * task. When the server side closes before the client disconnects, the incoming connection is
 * closed with the server's status.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using VideoOS.Common.EnvironmentServices.Web;
using VideoOS.Common.EnvironmentServices.WebSockets;
using VideoOS.Common.WebSockets;
using VideoOS.Common.WebSockets.Net7;
using ClientWebSocket = VideoOS.Common.WebSockets.Net7.ClientWebSocket;

namespace VideoOS.GatewayService.WebSocketProxy
{
    public class WebSocketMessageRelay<TForward, TReverse> :
        IIncomingServerMessageProcessor<TForward, TReverse>,
        IDisposable
    {
        /// <summary>
        /// Skipped, case-insensitively, when copying the incoming request's headers onto the
        /// outgoing socket, so the outgoing handshake uses its own values.
        /// </summary>
        private static readonly string[] WebsocketHeaderKeys =
        {
            "Sec-WebSocket-Version",
            "Sec-WebSocket-Key",
            "Sec-WebSocket-Extensions",
            "Connection",
            "Upgrade",
            "Host"
        };

        private readonly ILogger _logger;
        private readonly Uri _toUri;
        private readonly long _id;
        /// <summary>
        /// Set by ClientDisconnectedAsync so RunClientAsync does not close an incoming connection
        /// that is already going away.
        /// </summary>
        private bool _clientDisconnected;

        private IClientWebSocketWithConnectionResponse _webSocket;
        private IWebSocketClient<TForward> _client;
        private Task _clientTask;

        public WebSocketMessageRelay(
            ILogger logger,
            Uri toUri,
            long id)
        {
            _logger = logger;
            _toUri = toUri;
            _id = id;
        }

        public void Dispose()
        {
            _client?.Dispose();
            _webSocket?.Dispose();
            _clientTask?.Dispose();
            GC.SuppressFinalize(this);
        }

        public async Task ProcessMessageAsync(TForward message, CancellationToken cancellationToken)
        {
            await ((IMessageProcessor<TForward>)_client).ProcessMessageAsync(message, cancellationToken);
        }

        public void SetResponseMessageProcessor(IMessageProcessor<TReverse> responseMessageProcessor)
        {
            // Requires ValidateClientAsync to have set _webSocket; the run task starts here and is
            // awaited only in ClientDisconnectedAsync.
            _client = new WebSocketClient<TReverse, TForward>(responseMessageProcessor, _webSocket,
                CreateReader(_webSocket), CreateWriter(_webSocket), _id, _logger);

            // The task is not awaited for
            _clientTask = RunClientAsync(responseMessageProcessor);
        }

        public virtual IWebSocketReader<TReverse> CreateReader(IWebSocket clientWebSocket)
        {
            return WebSocketReader<TReverse>.Create(_webSocket);
        }

        public virtual IWebSocketWriter<TForward> CreateWriter(IWebSocket clientWebSocket)
        {
            return WebSocketWriter<TForward>.Create(_webSocket);
        }

        /// <summary>
        /// Failures never throw out of here; any exception becomes a 500 status carrying its
        /// message.
        /// </summary>
        public async Task<HttpStatus> ValidateClientAsync(NameValueCollection headers, CancellationToken cancellationToken)
        {
            _webSocket = CreateWebSocket(headers);
            try
            {
                await _webSocket.ConnectAsync(_toUri, cancellationToken).ConfigureAwait(false);
                return await UpateStatusCode(_webSocket.ConnectionResponse, _webSocket.Exception, cancellationToken);
            }
            catch (Exception e)
            {
                _logger.LogError($"Unexpected error occurred : {e}");
                return new HttpStatus(HttpStatusCode.InternalServerError, "Unexpected error occurred : " + e.Message);
            }
        }

        private async Task<HttpStatus> UpateStatusCode(
            IHttpResponseMessage connectionResponse,
            WebSocketException webSocketException,
            CancellationToken cancellationToken)
        {
            try
            {
                // No response gives 503, a plain 200 gives 500 because an upgrade expects 101, 101
                // passes through, and any other code falls through and is returned unchanged with
                // a description.
                switch (connectionResponse?.StatusCode)
                {
                    case null:
                        _logger.LogWarning($"{nameof(ValidateClientAsync)}: Server ({_toUri}) did not respond. Exception was {webSocketException?.Message ?? "<none>"}");
                        return new HttpStatus(HttpStatusCode.ServiceUnavailable, "Unable to connect to Event Server");
                    
                    case HttpStatusCode.OK:
                        _logger.LogWarning($"{nameof(ValidateClientAsync)}: Unexpected status code 200 (OK) response from {_toUri}. Status code 101 (SwitchingProtocols) was expected");
                        var SERVER_ERROR = 500;
                        return new HttpStatus((HttpStatusCode) SERVER_ERROR, $"Unexpected status code 200 (OK) response from {_toUri}. Status code 101 (SwitchingProtocols) was expected");
                    
                    case HttpStatusCode.SwitchingProtocols:
                        return new HttpStatus(connectionResponse.StatusCode);
                }

                // Content may be null, so a null result is substituted; an empty body falls back
                // to the reason phrase, e.g. a 403 with no body reports whatever phrase the server
                // sent.
                var description = await (connectionResponse.Content?.ReadAsStringAsync(cancellationToken) ?? Task.FromResult((string)null));

                if (string.IsNullOrEmpty(description))
                {
                    description = connectionResponse.ReasonPhrase;
                }

                _logger.LogWarning($"{nameof(ValidateClientAsync)} failed with Status: {connectionResponse.StatusCode}, description: {description}");
                return new HttpStatus(connectionResponse.StatusCode, description);
            }
            catch (Exception e)
            {
                _logger.LogError($"Unexpected error occurred : {e}");
                return new HttpStatus(HttpStatusCode.InternalServerError, "Unexpected error occurred : " + e.Message);
            }
        }

        /// <summary>
        /// This method is called when creating the websocket connection to the event server.
        /// Can be overridden by a subclass to modify the creation of the websocket.
        /// </summary>
        public virtual IClientWebSocketWithConnectionResponse CreateWebSocket(NameValueCollection headers)
        {
            var clientWebSocket = new ClientWebSocket();
            // Every other header, such as authorization, is forwarded so the event server sees it
            // on the outgoing request.
            foreach (var key in headers.AllKeys)
            {
                if (WebsocketHeaderKeys.Contains(key, StringComparer.OrdinalIgnoreCase))
                    continue;

                clientWebSocket.Options.SetRequestHeader(key, headers[key]);
            }

            return new ClientWebSocketWithConnectionResponse(clientWebSocket);
        }

        public async Task ClientDisconnectedAsync()
        {
            // The flag is set before stopping the client so RunClientAsync, finishing after
            // DisconnectAsync, sees it and skips closing the incoming side.
            _clientDisconnected = true;
            await _client.DisconnectAsync();
            await _clientTask;
        }

        private async Task RunClientAsync(IMessageProcessor<TReverse> responseMessageProcessor)
        {
            // CancellationToken.None means only DisconnectAsync or the server closing ends this
            // run.
            await _client.RunAsync(CancellationToken.None);

            var closeStatus = _client.CloseStatus;
            // Closes only when the processor is a WebSocketConnection; an Empty close status sends
            // an empty description, otherwise the server's description is prefixed.
            if (!_clientDisconnected && responseMessageProcessor is WebSocketConnection<TForward, TReverse> connection)
            {
                var message = closeStatus.CloseStatusCode != WebSocketCloseStatus.Empty
                ? "Event Server Responded: " + closeStatus.CloseDescription
                : string.Empty;
                await connection.CloseAsync(new CloseStatus(closeStatus.CloseStatusCode, message));
            }
        }
    }
}
