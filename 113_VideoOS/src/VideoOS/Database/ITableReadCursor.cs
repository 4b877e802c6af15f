/*
 * Declares a disposable cursor over one or more tables. A column name is resolved to an id with
 * GetColumnId, and that id drives movement, time-slice queries and record fetches.
 */
using System;
using System.Runtime.InteropServices;
using VideoOS.Platform.Primitives;

namespace VideoOS.Database
{
    public interface ITableReadCursor : IDisposable
    {
        int GetColumnId(string columnName);
        DateTime GetCursorTime();
        [return: MarshalAs (UnmanagedType.U1)]
        bool MoveFirst(int columnId);
        [return: MarshalAs (UnmanagedType.U1)]
        bool MoveLast (int columnId);
        [return: MarshalAs(UnmanagedType.U1)]
        bool MovePrevious(int columnId);
        [return: MarshalAs (UnmanagedType.U1)]
        bool MoveNext(int columnId);
        /// <summary>
        /// criteria chooses how timeStamp is matched, for example Nearest or AtOrAfter.
        /// </summary>
        [return: MarshalAs (UnmanagedType.U1)]
        bool MoveTo(int columnId, DateTime timeStamp, SearchCriteria criteria);
        DateTimeSlice GetTimeSlice(int columnId);
        int GetNoOfSubRecords(int columnId);
        /// <summary>
        /// dtPrev and dtNext are out parameters, so every implementation must assign both, whatever
        /// findPrevNextFirstColumn is.
        /// </summary>
        IRecord[] GetRecords(
            int[] columnIds, 
            [MarshalAs (UnmanagedType.U1)] bool findPrevNextFirstColumn, 
            out DateTimeSlice dtPrev, 
            out DateTimeSlice dtNext);
    }
}
