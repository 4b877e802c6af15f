/*
 * Describes a disposable record bounded by begin and end timestamps, with a size, sub-records and
 * unmanaged data. Its content is set either from a begin and end time pair or from a SubRecord
 * list.
 */
using System;
using VideoOS.Platform.Primitives;

namespace VideoOS.Database
{
    public interface IRecord : IDisposable
    {
        DateTime BeginTimestamp { get; }
        DateTime EndTimestamp { get; }
        DateTimeSlice TimeSlice { get; }
        long Size { get; }
        ISubRecord[] GetSubRecords ();
        ReadOnlySharedBuffer GetUnmanagedData ();
        void SetContent (DateTime beginTime, DateTime endTime);
        void SetContent (System.Collections.Generic.List<SubRecord> subRecords);
    }
}
