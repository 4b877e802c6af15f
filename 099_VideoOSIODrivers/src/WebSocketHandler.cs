using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using VideoOS.Diagnostics.Logging;
using VideoOS.Vps.VpsCommon;

namespace VideoOS.IO.Drivers
{
    /// <summary>
    /// Class to contain the result of receiving a message from the web socket.
    /// </summary>
    public class MessageReceivedResult
    {
        /// <summary>
        /// The web socket result.
        /// </summary>
        public WebSocketReceiveResult Result { get; private set; }

        /// <summary>
        /// The message received.
        /// </summary>
        public MessageBase Message { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageReceivedResult"/> class.
        /// </summary>
        /// <param name="result">The web socket result</param>
        /// <param name="message">The message received</param>
        public MessageReceivedResult(WebSocketReceiveResult result, MessageBase message)
        {
            if (result == null)
            {
                throw new ArgumentNullException(nameof(result));
            }

            this.Result = result;
            this.Message = message;
        }
    }

    /// <summary>
    /// Event arguments class containing the message received from VPS.
    /// </summary>
    public class MessageReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor that initializes the message received.
        /// </summary>
        /// <param name="message">Received message from VPS.</param>
        public MessageReceivedEventArgs(MessageBase message)
        {
            this.Message = message;
        }

        /// <summary>
        /// Gets the message received from VPS.
        /// </summary>
        public MessageBase Message { get; }
    }

    /// <summary>
    /// A socket handler that handles sending and receiving messages to/from VPS.
    /// </summary>
    public class WebSocketHandler : IDisposable
    {
        /// <summary>
        /// This event is triggered when the the web socket handler has received a message from VPS.
        /// </summary>
        public event EventHandler<MessageReceivedEventArgs> MessageReceived;

        /// <summary>
        /// A manual reset event used to signal when a message has been sent and acknowledged by VPS and can
        /// be used to wait until a message has been sent in some scenarios when it shouldn't continue until
        /// the message has been sent, acknowledged and a response received.
        /// </summary>
        private ManualResetEvent _messageSentEvent = new ManualResetEvent(false);

        /// <summary>
        /// A manual reset event used to signal that we have messages to send and it will send them until
        /// the queue is empty or it times out.
        /// </summary>
        private ManualResetEvent _continueSendMessagesEvent = new ManualResetEvent(false);

        /// <summary>
        /// A thread safe queue used whenever a message is to be sent.
        /// </summary>
        private ConcurrentQueue<MessageBase> _concurrentQueue = new ConcurrentQueue<MessageBase>();

        /// <summary>
        /// A cancellation token source used to cancel the ongoing websocket connection.
        /// </summary>
        private CancellationTokenSource _cancelWebSocketConnection;

        /// <summary>
        /// The task that is sending messages to VPS from the queue.
        /// </summary>
        private Task _sendTask;

        /// <summary>
        /// The task that is receiving and processing incoming messages from VPS.
        /// </summary>
        private Task _receiveTask;

        /// <summary>
        /// Logger for reporting progress and problems.
        /// </summary>
        private readonly ILog _logger;

        /// <summary>
        /// Dispose support.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Gets or sets the source camera.
        /// </summary>
        public string SourceCamera { get; set; }

        /// <summary>
        /// Gets the size of the initial receive buffer.
        /// </summary>
        private static int SizeOfInitialReceiveBuffer { get; } = 4 * 1024;

        /// <summary>
        /// Gets or sets the time in milliseconds between the last two messages received from VPS.
        /// </summary>
        public long ElapsedSinceLast { get; set; }

        /// <summary>
        /// Is the web socket connected.
        /// </summary>
        public bool IsConnected { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="WebSocketHandler"/> class.
        /// </summary>
        public WebSocketHandler()
            : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WebSocketHandler"/> class.
        /// </summary>
        /// <param name="logger">An optional logger for logging information and issues.</param>
        public WebSocketHandler(ILog logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Entry point that will be called when the web socket has been connected.
        /// When the asynchronous sending and receiving tasks has been completed this method
        /// will return.
        /// </summary>
        /// <param name="webSocket">The web socket.</param>
        /// <returns>An awaitable task</returns>
        public async Task HandleSocketCommunication(WebSocket webSocket)
        {
            if (webSocket == null)
            {
                throw new ArgumentNullException(nameof(webSocket));
            }

            try
            {
                // Create cancellation token source and mark the handler as connected (before the send and receive tasks).
                _cancelWebSocketConnection = new CancellationTokenSource();
                IsConnected = true;

                _receiveTask = Receive(webSocket);
                _sendTask = Send(webSocket);
                ISet<Task> tasks = new HashSet<Task> { _sendTask, _receiveTask };

                while (tasks.Count != 0)
                {
                    // Whichever task ends first, the output side is closed so the peer ends the
                    // session and the other task can finish.
                    var task = await Task.WhenAny(tasks);
                    tasks.Remove(task);

                    if (webSocket.State == WebSocketState.Open)
                    {
                        await webSocket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                _logger?.LogError(
                    "{0}  VPS - {1} - Error: {2}",
                    this.SourceCamera,
                    nameof(this.HandleSocketCommunication),
                    ex.Message);
            }
            finally
            {
                // Covers the exception paths, where the close in the loop may not have run.
                if (webSocket.State == WebSocketState.Open)
                {
                    await webSocket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
                }

                // This will stop the send loop..
                if (_cancelWebSocketConnection != null && !_cancelWebSocketConnection.IsCancellationRequested)
                {
                    _cancelWebSocketConnection.Cancel();
                }

                this.IsConnected = false;

                // Dispose send and receive tasks
                if (_sendTask.IsCompleted || _sendTask.IsCanceled)
                {
                    _sendTask.Dispose();
                    _sendTask = null;
                }

                if (_receiveTask.IsCompleted || _receiveTask.IsCanceled)
                {
                    _receiveTask.Dispose();
                    _receiveTask = null;
                }

                // Cleared after cancelling, so a later SendMessage sees null and returns without
                // queuing or waiting.
                if (_cancelWebSocketConnection != null && _cancelWebSocketConnection.IsCancellationRequested)
                {
                    _cancelWebSocketConnection?.Dispose();
                    _cancelWebSocketConnection = null;
                }

                // Releases any SendMessage caller still blocked in WaitOne, since the send loop no
                // longer runs and would never set the event again.
                _messageSentEvent.Set();
            }
        }

        /// <summary>
        /// Event handler protected helper method.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected virtual void TriggerMessageReceivedEvent(MessageReceivedEventArgs e)
        {
            this.MessageReceived?.Invoke(this, e);
        }

        /// <summary>
        /// Task that receives messages in a loop. Used to process messages from VPS that might contain
        /// event statuses and peer requests.
        /// </summary>
        private async Task Receive(WebSocket webSocket)
        {
            // Pending receives are not cancelled by a token. The loop checks
            // _cancelWebSocketConnection only between messages, so it stops when the socket closes
            // or a message completes.
            CancellationToken cancellationToken = CancellationToken.None;
            Stopwatch stopwatchOverall = new Stopwatch();

            try
            {
                // CloseSent is included so that after our CloseOutputAsync the loop keeps reading
                // until the peer's close frame arrives.
                while ((webSocket.State == WebSocketState.Open || webSocket.State == WebSocketState.CloseSent) &&
                    !this._cancelWebSocketConnection.Token.IsCancellationRequested)
                {
                    var receiveResult = await this.ReceiveFullMessage(webSocket, cancellationToken);
                    if (receiveResult.Result.MessageType == WebSocketMessageType.Close)
                    {
                        break;
                    }

                    // A null message means the frames were malformed and already drained. Nothing
                    // is raised and the timing is left unchanged.
                    if (receiveResult.Message != null)
                    {
                        this.TriggerMessageReceivedEvent(new MessageReceivedEventArgs(receiveResult.Message));
                        // The stopwatch is not started before the first message, so the first
                        // value is 0. After that the value is the milliseconds between consecutive
                        // delivered messages, measured after each handler returns.
                        ElapsedSinceLast = stopwatchOverall.ElapsedMilliseconds;
                        stopwatchOverall.Restart();
                    }
                }
            }
            catch (WebSocketException wsex)
            {
                this._logger?.LogError(
                    "{0}  VPS - {1} - Web Socket Error: {2}",
                    this.SourceCamera,
                    nameof(this.Receive),
                    wsex.Message);

                var innerMessage = wsex.InnerException == null ? string.Empty : wsex.InnerException.Message;

                if (!string.IsNullOrEmpty(innerMessage))
                {
                    this._logger?.LogDebug(
                        "{0}  VPS - {1} - Web Socket Error: {2}",
                        this.SourceCamera,
                        nameof(this.Receive),
                        innerMessage);
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                this._logger?.LogError(
                    "{0}  VPS - {1} - Error: {2}",
                    this.SourceCamera,
                    nameof(this.Receive),
                    ex.Message);
            }
        }

        /// <summary>
        /// Helper method to do multiple receives on the web socket in order to receive a full message.
        /// </summary>
        /// <param name="socket">The web socket</param>
        /// <param name="cancelToken">The cancellation token</param>
        /// <returns>A MessageReceivedResult object containing the web socket result and the received message.</returns>
        private async Task<MessageReceivedResult> ReceiveFullMessage(WebSocket socket, CancellationToken cancelToken)
        {
            // The first receive reads at most 4096 bytes, and the header is parsed from the start
            // of this buffer.
            byte[] firstFrame = new byte[WebSocketHandler.SizeOfInitialReceiveBuffer];

            WebSocketReceiveResult result = await socket.ReceiveAsync(new ArraySegment<byte>(firstFrame, 0, WebSocketHandler.SizeOfInitialReceiveBuffer), cancelToken);
            if (result.MessageType == WebSocketMessageType.Close)
            {
                return new MessageReceivedResult(result, null);
            }

            // Get the message type.
            MessageBase message = null;
            try
            {
                message = MessageFactory.CreateMessage(firstFrame);
                if (message == null)
                {
                    // Turns a null result into the same ArgumentException path, so both cases
                    // drain the message and return no message.
                    throw new ArgumentException("CreateMessage returns null");
                }
            }
            catch (ArgumentException)
            {
                // Something weird. Just receive to discard and continue with next message.
                while (!result.EndOfMessage)
                {
                    // The first-frame buffer is reused as scratch space, and its contents are
                    // discarded.
                    result = await socket.ReceiveAsync(new ArraySegment<byte>(firstFrame, 0, WebSocketHandler.SizeOfInitialReceiveBuffer), cancelToken);
                }

                return new MessageReceivedResult(result, null);
            }

            // The payload buffer is a byte array, so the declared length must lie in
            // 0..int.MaxValue. Anything else drains the message and returns no message.
            if (message.Header.PayloadLength < 0 || message.Header.PayloadLength > int.MaxValue)
            {
                this._logger?.LogDebug(
                    "{0}  VPS - {1} - Header Payload Length: {2} - Header Type: {3}",
                    this.SourceCamera,
                    nameof(this.ReceiveFullMessage),
                    message.Header.PayloadLength,
                    message.Header.MessageType);
                result = await DiscardRemainingFrames(socket, result, firstFrame, cancelToken);
                return new MessageReceivedResult(result, null);
            }

            int payloadLength = (int)message.Header.PayloadLength;
            byte[] payload = new byte[payloadLength];

            // Payload bytes already read with the header. For example, a first receive of 100
            // bytes holds 100 minus HeaderSize payload bytes.
            int payloadBytesRead = result.Count - MessageHeader.HeaderSize;
            // A negative count means the first receive ended before the full header, so no message
            // is returned.
            if (payloadBytesRead < 0)
            {
                this._logger?.LogDebug(
                    "{0}  VPS - {1} - Bytes Read: {2} - Header Payload Length: {3} - Header Type: {4}",
                    this.SourceCamera,
                    nameof(this.ReceiveFullMessage),
                    payloadBytesRead,
                    message.Header.PayloadLength,
                    message.Header.MessageType);
                return new MessageReceivedResult(result, null);
            }

            // The first frame carries more bytes than the header declares, so the message is
            // drained and dropped.
            if (payloadBytesRead > payloadLength)
            {
                this._logger?.LogDebug(
                    "{0}  VPS - {1} - Bytes Read: {2} - Header Payload Length: {3} - Header Type: {4}",
                    this.SourceCamera,
                    nameof(this.ReceiveFullMessage),
                    payloadBytesRead,
                    message.Header.PayloadLength,
                    message.Header.MessageType);
                result = await DiscardRemainingFrames(socket, result, firstFrame, cancelToken);
                return new MessageReceivedResult(result, null);
            }

            // Moves the payload part of the first frame to the start of the payload buffer.
            Array.Copy(firstFrame, MessageHeader.HeaderSize, payload, 0, payloadBytesRead);

            int payloadBytesRemaining = payloadLength - payloadBytesRead;
            while (!result.EndOfMessage)
            {
                // Receives write straight into the payload buffer until the declared length is
                // filled. Frames beyond that go to the scratch buffer and are discarded.
                if (payloadBytesRemaining > 0)
                {
                    result = await socket.ReceiveAsync(new ArraySegment<byte>(payload, payloadBytesRead, payloadBytesRemaining), cancelToken);

                    payloadBytesRead += result.Count;
                    payloadBytesRemaining -= result.Count;
                }
                else
                {
                    result = await socket.ReceiveAsync(new ArraySegment<byte>(firstFrame, 0, WebSocketHandler.SizeOfInitialReceiveBuffer), cancelToken);
                }
            }

            // If the message ended before the declared length was reached, the unfilled tail of
            // the payload stays zero.
            message.SetPayload(payload);

            return new MessageReceivedResult(result, message);
        }

        /// <summary>
        /// Receives and discards the remaining frames of the current message.
        /// </summary>
        private static async Task<WebSocketReceiveResult> DiscardRemainingFrames(WebSocket socket, WebSocketReceiveResult result, byte[] buffer, CancellationToken cancelToken)
        {
            // Returns the result of the final frame, so the caller sees EndOfMessage and the next
            // receive starts a new message.
            while (!result.EndOfMessage)
            {
                result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer, 0, buffer.Length), cancelToken);
            }

            return result;
        }

        /// <summary>
        /// Method to queue a message to be sent to VPS and waits until send is completed or web socket has been closed.
        /// </summary>
        /// <param name="message">The message to be sent.</param>
        public void SendMessage(MessageBase message)
        {
            // Send if the cancellation source has been setup and not canceled
            if (this._cancelWebSocketConnection != null && !_cancelWebSocketConnection.IsCancellationRequested)
            {
                // Reset before enqueueing so a Set left over from an earlier send cannot end this
                // wait at once. The event is shared, so the wait ends after the send loop finishes
                // any dequeued message, or when the connection handling ends.
                this._messageSentEvent.Reset();
                this._concurrentQueue.Enqueue(message);
                this._continueSendMessagesEvent.Set();
                // Blocks the calling thread, so this must not run on the thread that drives the
                // send loop.
                this._messageSentEvent.WaitOne();
            }
        }

        /// <summary>
        /// Task that will send a message to VPS if any in the send concurrent queue.
        /// </summary>
        /// <param name="webSocket">The web socket</param>
        /// <returns>An awaitable task</returns>
        private async Task Send(WebSocket webSocket)
        {
            CancellationToken cancellationToken = CancellationToken.None;
            TimeSpan idleTimeout = TimeSpan.FromMilliseconds(1000);

            try
            {
                while (webSocket.State == WebSocketState.Open && _cancelWebSocketConnection != null && !_cancelWebSocketConnection.Token.IsCancellationRequested)
                {
                    MessageBase msg = null;

                    if (_concurrentQueue.TryDequeue(out msg))
                    {
                        try
                        {
                            // The header goes out as a non-final binary frame and the payload as
                            // the final frame, so the peer receives both as one message.
                            await webSocket.SendAsync(new ArraySegment<byte>(msg.MakeHeaderBytes(), 0, MessageHeader.HeaderSize), WebSocketMessageType.Binary, false, cancellationToken);
                            await webSocket.SendAsync(new ArraySegment<byte>(msg.Payload, 0, (int)msg.Header.PayloadLength), WebSocketMessageType.Binary, true, cancellationToken);
                        }
                        finally
                        {
                            // Set in finally so a waiting SendMessage caller is released even when
                            // SendAsync throws.
                            _messageSentEvent.Set();
                        }
                    }

                    if (_concurrentQueue.IsEmpty)
                    {
                        // Nothing left to send, so wait for new messages or the idle timeout
                        _continueSendMessagesEvent.Reset();
                        // Waits up to idleTimeout (1000 ms) for SendMessage or
                        // CancelWebSocketConnection to set the event. Task.Run moves the blocking
                        // wait off the async flow, and the timeout makes the loop re-check the
                        // socket state and cancellation at least once a second.
                        await Task.Run(() => _continueSendMessagesEvent.WaitOne(idleTimeout));
                    }
                }
            }
            catch (WebSocketException wsex)
            {
                this._logger?.LogError(
                    "{0}  VPS - {1} - Web Socket Error: {2}",
                    this.SourceCamera,
                    nameof(this.Send),
                    wsex.Message);

                if (wsex.InnerException != null)
                {
                    this._logger?.LogDebug("Reason for WebSocketException: " + wsex.InnerException.Message);
                }
            }
            catch (Exception ex)
            {
                this._logger?.LogError(
                    "{0}  VPS - {1} - Error: {2}",
                    this.SourceCamera,
                    nameof(this.Send),
                    ex.Message);
            }
        }

        /// <summary>
        /// Manually cancel the websocket connection.
        /// </summary>
        public void CancelWebSocketConnection()
        {
            _cancelWebSocketConnection?.Cancel();
            // Wakes the send loop so it sees the cancellation now rather than after the idle
            // timeout.
            _continueSendMessagesEvent.Set();

            // Ensure that message buffer is empty
            while (_concurrentQueue.Count > 0)
            {
                MessageBase message;
                _concurrentQueue.TryDequeue(out message);
            }
        }

        /// <summary>
        /// Dispose support.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Protected dispose method for overriding.
        /// </summary>
        /// <param name="disposing">Whether we are disposing or not.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // Managed objects are touched only when disposing is true. The finalizer path
                    // only marks the instance disposed.
                    _messageSentEvent.Dispose();
                    _continueSendMessagesEvent.Dispose();

                    // This will stop the send loop..
                    if (_cancelWebSocketConnection != null && !_cancelWebSocketConnection.IsCancellationRequested)
                    {
                        _cancelWebSocketConnection.Cancel();
                    }

                    // Dispose the cancellation token source.
                    if (_cancelWebSocketConnection != null && _cancelWebSocketConnection.IsCancellationRequested)
                    {
                        // The source is always cancelled before it is disposed and cleared, so
                        // SendMessage then returns without queuing.
                        _cancelWebSocketConnection?.Dispose();
                        _cancelWebSocketConnection = null;
                    }

                    // Dispose receive task
                    _receiveTask?.Dispose();
                    _receiveTask = null;

                    // Dispose send task
                    _sendTask?.Dispose();
                    _sendTask = null;
                }

                _disposed = true;
            }
        }

        /// <summary>
        /// Finalizer.
        /// </summary>
        ~WebSocketHandler()
        {
            this.Dispose(false);
        }
    }
}
