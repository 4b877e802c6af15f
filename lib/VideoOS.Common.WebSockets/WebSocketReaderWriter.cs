/*
 * Turns a WebSocket's frames into whole messages and back, for the two payload types string (UTF-8
 * text) and byte[]. Both classes are built only through Create, which refuses any other type
 * argument at creation rather than at the first read or write. A reader gathers frames until the
 * end-of-message flag and yields default on a close frame. A writer sends each message as one
 * final frame and lets only one send run at a time.
 */
using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using VideoOS.Common.EnvironmentServices.WebSockets;

namespace VideoOS.Common.WebSockets
{
    public interface IWebSocketReader<T>
    {
        /// <summary>The next whole message; default(T) once the other end has sent its close frame.</summary>
        Task<T> ReadAsync(CancellationToken cancellationToken);
    }

    public interface IWebSocketWriter<in T>
    {
        Task WriteAsync(T message, CancellationToken cancellationToken);
    }

    /// <summary>Reads whole messages: string as UTF-8 text, byte[] as they came.</summary>
    public class WebSocketReader<T> : IWebSocketReader<T>
    {
        private readonly IWebSocket _webSocket;
        /// <summary>
        /// The one receive buffer is reused by every read; a longer message needs several receives
        /// that ReadAsync joins. For example, a 40 000-byte message takes at least three receives:
        /// 16 384, 16 384 and 7 232 bytes.
        /// </summary>
        private readonly byte[] _buffer = new byte[16 * 1024];

        private WebSocketReader(IWebSocket webSocket) => _webSocket = webSocket;

        public static IWebSocketReader<T> Create(IWebSocket webSocket)
        {
            if (typeof(T) != typeof(string) && typeof(T) != typeof(byte[]))
                throw new NotSupportedException("WebSocket messages are read as string or byte[], not " + typeof(T));
            return new WebSocketReader<T>(webSocket ?? throw new ArgumentNullException(nameof(webSocket)));
        }

        public async Task<T> ReadAsync(CancellationToken cancellationToken)
        {
            using var message = new MemoryStream();
            WebSocketReceiveResult result;
            do
            {
                result = await _webSocket.ReceiveAsync(new ArraySegment<byte>(_buffer), cancellationToken).ConfigureAwait(false);
                // A close frame ends the read with default(T), which is null for both string and
                // byte[], even when part of a message was already gathered; that partial data is
                // dropped.
                if (result.MessageType == WebSocketMessageType.Close)
                    return default;
                message.Write(_buffer, 0, result.Count);
            } while (!result.EndOfMessage);

            // Decoding runs once on the joined bytes, so a UTF-8 character split across two frames
            // still decodes correctly. Going through object lets the value be cast to T.
            object value = typeof(T) == typeof(string) ? Encoding.UTF8.GetString(message.ToArray()) : message.ToArray();
            return (T)value;
        }
    }

    /// <summary>Writes string as one UTF-8 text message, byte[] as one binary message.</summary>
    public class WebSocketWriter<T> : IWebSocketWriter<T>
    {
        private readonly IWebSocket _webSocket;
        private readonly SemaphoreSlim _sendLock = new SemaphoreSlim(1, 1);

        private WebSocketWriter(IWebSocket webSocket) => _webSocket = webSocket;

        public static IWebSocketWriter<T> Create(IWebSocket webSocket)
        {
            if (typeof(T) != typeof(string) && typeof(T) != typeof(byte[]))
                throw new NotSupportedException("WebSocket messages are written as string or byte[], not " + typeof(T));
            return new WebSocketWriter<T>(webSocket ?? throw new ArgumentNullException(nameof(webSocket)));
        }

        public async Task WriteAsync(T message, CancellationToken cancellationToken)
        {
            // A null message is not a string, so it reaches the byte[] cast as null, and the
            // ArraySegment constructor below then throws ArgumentNullException.
            var bytes = message is string text ? Encoding.UTF8.GetBytes(text) : (byte[])(object)message;
            var type = message is string ? WebSocketMessageType.Text : WebSocketMessageType.Binary;
            // A WebSocket takes one send at a time.
            await _sendLock.WaitAsync(cancellationToken).ConfigureAwait(false);
            try
            {
                // endOfMessage is always true, so each call puts exactly one message on the wire
                // and the reader's loop sees it end.
                await _webSocket.SendAsync(new ArraySegment<byte>(bytes), type, true, cancellationToken).ConfigureAwait(false);
            }
            finally
            {
                // Released in finally so a failed or cancelled send doesn't block later writers. A
                // WaitAsync cancelled before entry throws ahead of the try and so releases
                // nothing.
                _sendLock.Release();
            }
        }
    }
}
