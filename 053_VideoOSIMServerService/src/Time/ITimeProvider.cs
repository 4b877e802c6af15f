using System;

namespace VideoOS.IM.Server.Service.Time
{
    /// <summary>
    /// Interface for local time service
    /// </summary>
    public interface ITimeProvider
    {
        /// <summary>
        /// Gets local time
        /// </summary>
        DateTime LocalTime { get; }
    }
}
