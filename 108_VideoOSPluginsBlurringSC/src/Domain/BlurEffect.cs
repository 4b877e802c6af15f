using System;
using VideoOS.Plugins.Blurring.SC.Domain.Interfaces;

namespace VideoOS.Plugins.Blurring.SC.Domain
{
    /// <summary>
    /// Holds one device's blur level together with a fixed expiry. The start time is captured once,
    /// in UTC, at construction. Because of that, changing Level never moves ExpirationTime.
    /// </summary>
    internal class BlurEffect : IBlurEffect
    {
        public int Level { get; set; }
        public Guid DeviceId { get; private set; }
        /// <summary>
        /// TimeLeft goes negative once the expiry passes. For example, with a 5-minute timeout,
        /// checking 6 minutes after creation gives -00:01:00.
        /// </summary>
        public TimeSpan TimeLeft => ExpirationTime - DateTime.UtcNow;
        public DateTime ExpirationTime => _startedTime.Add(_defaultTimeout);

        private readonly TimeSpan _defaultTimeout;
        private readonly DateTime _startedTime;

        public BlurEffect(int value, Guid deviceId, TimeSpan defaultTimeout)
        {
            Level = value;
            DeviceId = deviceId;
            _defaultTimeout = defaultTimeout;
            _startedTime = DateTime.UtcNow;
        }
    }
}
