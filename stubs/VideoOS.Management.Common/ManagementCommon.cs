// Stand-in for the management server's shared client library (VideoOS.Management.Common): the retry policy hook of its
// web-service managers, the security namespaces of the reporting pages, and the client of the failover server's status
// service. No failover server runs here: the client asks the status service at the host's address and, with none
// answering, raises the communication error a caller of the real service gets.
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace VideoOS.Management.Common
{
    /// <summary>Decides whether a failed web-service call is tried again (true) or given up (false).</summary>
    public interface IWebServiceManagerExceptionHandler
    {
        bool HandleException(Exception ex, Action exceptionTraceCall);
    }

    public enum SecurityNamespaceIdentifier
    {
        Alarms,
        Events,
        Servers,
        Cameras,
        SystemMonitor
    }

    public class RecorderWatchItemDto
    {
        public Guid RecorderId { get; set; }

        public int Position { get; set; }

        public CommunicationErrors Errors { get; set; }
    }

    public class FailoverStatusDto
    {
        public string ConnectStatus { get; set; }

        public string Status { get; set; }

        public string WatchingState { get; set; }

        public List<RecorderWatchItemDto> RecorderWatchItems { get; set; } = new List<RecorderWatchItemDto>();

        public CommunicationErrors LocalRecorderCommunicationErrors { get; set; }
    }

    public static class FailoverWebService
    {
        /// <summary>The failover server's status service port.</summary>
        public const int Port = 8990;

        public static FailoverStatusDto GetFailoverStatus(string hostName)
        {
            var address = new UriBuilder(Uri.UriSchemeHttp, hostName, Port, "FailoverStatus").Uri;
            throw new EndpointNotFoundException($"No failover status service answers at {address}.");
        }
    }
}
