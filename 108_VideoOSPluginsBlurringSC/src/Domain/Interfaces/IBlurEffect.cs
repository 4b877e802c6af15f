using System;

namespace VideoOS.Plugins.Blurring.SC.Domain.Interfaces
{
    /// <summary>
    /// The blur set on one camera: its level (1-100) and when it expires (UTC).
    /// </summary>
    internal interface IBlurEffect
    {
        int Level { get; set; }
        Guid DeviceId { get; }
        TimeSpan TimeLeft { get; }
        DateTime ExpirationTime { get; }
    }
}
