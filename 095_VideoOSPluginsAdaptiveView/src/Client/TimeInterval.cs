using System;

namespace VideoOS.Plugins.AdaptiveView.Client
{
    /// <summary>
    /// A span of playback time, both ends included.
    /// </summary>
    public class TimeInterval
    {
        public TimeInterval(DateTime beginTime, DateTime endTime)
        {
            BeginTime = beginTime;
            EndTime = endTime;
        }

        public DateTime BeginTime { get; }

        public DateTime EndTime { get; }

        public bool Contains(TimeInterval other) => other.BeginTime >= BeginTime && other.EndTime <= EndTime;
    }
}
