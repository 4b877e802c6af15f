/*
 * Returns the current UTC time through the LocalTime property of ITimeProvider.
 */
namespace VideoOS.IM.Server.Service.Time
{
    using System;

    public sealed class UtcLocalTimeProvider : ITimeProvider
    {
        public DateTime LocalTime => DateTime.UtcNow;
    }
}
