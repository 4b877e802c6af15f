/*
 * Declares table operations: metadata get and set by key, buffering and committing of records,
 * time-range queries over committed records and columns, and opening and closing of write cursors.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using VideoOS.Platform.Primitives;

namespace VideoOS.Database
{
    public interface ITable
    {
        string GetArchiveSource();
        string GetMetaData(string key);
        void SetMetaData(string key, string value);
        /// <summary>
        /// The dictionary is passed by ref, so the implementation may replace the caller's
        /// reference as well as fill it.
        /// </summary>
        void GetDataFiles(DateTimeSlice timeSlice, ref IDictionary<string, string[]> dataFiles);
        void ClearBuffer([MarshalAs (UnmanagedType.U1)] bool onlyOutdatedRecords);
        void BeginBufferingRecords();
        void CommitRecords(ref DateTime timeStamp);
        void BreakSequence(ref DateTime timeStamp);
        string[] ListColumnNames();
        TableTimeRange[] GetTableTimeRangesOfCommittedRecords();
        ColumnTimeRange[] GetColumnTimeRanges(string columnName);
        ITableWriteCursor OpenTableWriteCursor();
        void CloseTableWriteCursor (ITableWriteCursor tableWriteCursor);
    }
}
