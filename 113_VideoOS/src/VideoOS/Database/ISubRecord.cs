/*
 * Exposes one sub-record's begin and end timestamps and its unmanaged data buffer.
 */
using System;
using VideoOS.Platform.Primitives;

namespace VideoOS.Database
{
    public interface ISubRecord
    {
        DateTime BeginTimestamp { get; }
        DateTime EndTimestamp { get; }
        ReadOnlySharedBuffer GetUnmanagedData();
    }
}
