using System;
using System.Collections.Specialized;
using System.Net;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

namespace VideoOS.Common.WebSockets
{
    public interface ILogger
    {
        void LogDebug(string entry, params object[] args);
        void LogInfo(string entry, params object[] args);
        void LogWarning(string entry, params object[] args);
        void LogError(string entry, params object[] args);
    }

    /// <summary>Takes the messages of one direction of a connection.</summary>
    public interface IMessageProcessor<in T>
    {
        Task ProcessMessageAsync(T message, CancellationToken cancellationToken);
    }

    /// <summary>
    /// The server side's handler of one incoming connection: it checks the client's handshake headers
    /// (only <see cref="HttpStatusCode.SwitchingProtocols"/> lets the connection be accepted), then takes
    /// the client's messages and answers through the processor it is handed.
    /// </summary>
    public interface IIncomingServerMessageProcessor<in TForward, out TReverse> : IMessageProcessor<TForward>
    {
        Task<HttpStatus> ValidateClientAsync(NameValueCollection headers, CancellationToken cancellationToken);
        void SetResponseMessageProcessor(IMessageProcessor<TReverse> responseMessageProcessor);
        Task ClientDisconnectedAsync();
    }

    /// <summary>Creates the handler of each incoming connection; an <see cref="HttpResponseException"/> refuses it.</summary>
    public interface IIncomingMessageProcessorFactory<TForward, TReverse>
    {
        Task<IIncomingServerMessageProcessor<TForward, TReverse>> CreateAsync(int connectionId, CancellationToken cancellationToken);
    }

    public class HttpStatus
    {
        public HttpStatus(HttpStatusCode statusCode, string description = null)
        {
            StatusCode = statusCode;
            Description = description;
        }

        public HttpStatusCode StatusCode { get; }
        public string Description { get; }
    }

    /// <summary>Refuses an incoming connection with this HTTP status.</summary>
    public class HttpResponseException : Exception
    {
        public HttpResponseException(HttpStatusCode statusCode, string message) : base(message)
        {
            StatusCode = statusCode;
        }

        public HttpStatusCode StatusCode { get; }
    }

    public class CloseStatus
    {
        public CloseStatus(WebSocketCloseStatus closeStatusCode, string closeDescription)
        {
            CloseStatusCode = closeStatusCode;
            CloseDescription = closeDescription;
        }

        public WebSocketCloseStatus CloseStatusCode { get; }
        public string CloseDescription { get; }
    }
}
