/*
 * Disposable contract with Open and Close, plus per-table queries for earliest media time,
 * committed-record time ranges and per-bank disk usage.
 */
using System;
using VideoOS.Platform.Primitives;

namespace VideoOS.Database
{
	public interface IMultiClient : IDisposable
	{
		void Open();

		void Close();

		DateTime GetEarliestMediaTime(string tableName);

		TableTimeRange[] GetTableTimeRangesOfCommittedRecords(string tableName, DateTimeSlice timeRange);

		ServerBankInfo[] GetDiskUsage(string tableName);
	}
}
