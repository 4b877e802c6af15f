using System;

namespace VideoOS.Plugins.Blurring.SC.Domain.Interfaces
{
    /// <summary>
    /// A one-shot timer that raises OnTimeout once per Start.
    /// </summary>
    internal interface ITimer
    {
        event EventHandler OnTimeout;
        DateTime StartedTime { get; }
        TimeSpan TimeLeft { get; }
        TimeSpan Interval { get; }
        bool IsRunning { get; }
        void Start(TimeSpan timeout);
        void Stop();
    }
}
