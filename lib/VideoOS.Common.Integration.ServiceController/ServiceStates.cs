using System;
using System.Collections.Generic;

namespace VideoOS.Common.Integration.ServiceController
{
    /// <summary>
    /// State of a server's Windows service as the tray programs show it. Unknown (also named
    /// Indeterminate) is used while the service cannot be reached. The upper-case names are the
    /// ones the installer's recorder-online check uses.
    /// </summary>
    public enum ServiceStatus
    {
        Unknown = 0,
        Indeterminate = Unknown,
        Stopped,
        StartPending,
        StopPending,
        Running,
        UNKNOWN = Unknown,
        STOPPED = Stopped,
        RUNNING = Running,
    }

    /// <summary>The service's own connection to the server above it (management server, or watched recorders).</summary>
    public enum ConnectStatus
    {
        Initial = 0,
        Disconnected,
        AttachPending,
        Reconnecting,
        Connected,
        INITIAL = Initial,
        CONNECTED = Connected,
    }

    public enum RecorderWatchItemErrors
    {
        None = 0,
        AuthorizationError,
        SslError,
    }

    /// <summary>What every service reports: its own status and its connection status.</summary>
    [Serializable]
    public abstract class BasicServiceState
    {
        public ServiceStatus ServiceStatus { get; set; }
        public ConnectStatus ConnectStatus { get; set; }
    }

    [Serializable]
    public class RecorderServiceState : BasicServiceState
    {
    }

    [Serializable]
    public class ServerServiceState : BasicServiceState
    {
    }

    /// <summary>One recording server that the failover server watches.</summary>
    [Serializable]
    public class RecorderWatchItem
    {
        public string RecorderName { get; set; }
        public RecorderWatchItemErrors Errors { get; set; }
    }

    [Serializable]
    public class RecorderFailoverServiceState : BasicServiceState
    {
        public bool LocalRecorderStartupError { get; set; }
        public bool HasAuthorizationErrorWithLocalRecorder { get; set; }
        public bool HasSslErrorWithLocalRecorder { get; set; }
        public List<RecorderWatchItem> RecorderWatchItems { get; set; } = new List<RecorderWatchItem>();
    }

    /// <summary>Counters the management server reports about its clients' communication.</summary>
    [Serializable]
    public class CommunicationStatistics
    {
        public Dictionary<string, long> Counters { get; set; } = new Dictionary<string, long>();
    }

    /// <summary>Counters the management server reports about its recording servers.</summary>
    [Serializable]
    public class RecorderStatistics
    {
        public Dictionary<string, long> Counters { get; set; } = new Dictionary<string, long>();
    }

    [Serializable]
    public class StatusMessage
    {
        public DateTime Time { get; set; }
        public bool IsWarningOrError { get; set; }
        public string Text { get; set; }
    }

    /// <summary>The service's latest status messages, newest last.</summary>
    [Serializable]
    public class StatusMessageState
    {
        public List<StatusMessage> Messages { get; set; } = new List<StatusMessage>();
    }

    /// <summary>The object a service publishes over .NET Remoting (tcp://host:port/XxxService.rem).</summary>
    public interface IRemotingService
    {
        /// <summary>The service's current state object of the type named (full name), or null if it has none.</summary>
        object GetState(string stateTypeName);

        /// <summary>A setting of the running service, or null if it has none by that name.</summary>
        string GetSetting(string name);
    }

    public class StateUpdatedEventArgs : EventArgs
    {
        public StateUpdatedEventArgs(Type objectType, object state)
        {
            ObjectType = objectType;
            State = state;
        }

        public Type ObjectType { get; }
        public object State { get; }
    }

    public class StateInvalidatedEventArgs : EventArgs
    {
        public StateInvalidatedEventArgs(Exception reason)
        {
            Reason = reason;
        }

        /// <summary>Why the service could not be reached.</summary>
        public Exception Reason { get; }
    }
}
