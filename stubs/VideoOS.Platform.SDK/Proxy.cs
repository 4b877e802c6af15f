// Stands in for the host SDK (VideoOS.Platform.SDK.Proxy.*): data classes of the servers' web-service proxies as
// parts 018 and 051 use them. No web service behind them.
using System;

namespace VideoOS.Platform.SDK.Proxy.Server
{
    public class TimeDuration
    {
        public long MicroSeconds { get; set; }
    }

    /// <summary>A server login: its token, when it was issued and how long it lives.</summary>
    public class LoginInfo
    {
        public string Token { get; set; }
        public DateTime RegistrationTime { get; set; }
        public TimeDuration TimeToLive { get; set; } = new TimeDuration();
    }
}

namespace VideoOS.Platform.SDK.Proxy.RecorderServices
{
    /// <summary>A recorder's answer to starting or stopping manual recording.</summary>
    public class ManualRecordingResult
    {
        public Guid DeviceId { get; set; }
        public int ResultCode { get; set; }
        public string Message { get; set; }
    }
}
