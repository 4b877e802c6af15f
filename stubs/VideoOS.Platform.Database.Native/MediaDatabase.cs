// Stand-in for the native half of the media database (the C++/CLI engine whose managed surface is
// part 113). The engine is not rebuilt: these are the classes part 022 creates, with empty handles
// and default values. A server starts and stops, a client opens but has no engine to connect to,
// multi-server reads find no servers online and no recordings. Records hold what they are given.
// Compiled into part 113's assembly (VideoOS.Platform.Database), where the engine's classes live.
using System;
using System.Collections.Generic;
using System.Linq;
using VideoOS.Platform.Primitives;

namespace VideoOS.Database
{
    /// <summary>How a client reaches a media database server.</summary>
    public interface IConnectionAttributes
    {
    }

    /// <summary>One piece of a table dump.</summary>
    public interface IChunk
    {
    }

    /// <summary>
    /// Connection attributes keep the host, port, token and SSL flag they are given, and a table
    /// distribution keeps its servers by id, but no connection is ever made from them. Every
    /// Connect throws ConnectionException, and OpenTableReadCursor throws MultiProxyException. A
    /// Record built from subrecords takes its span from their earliest begin and latest end and
    /// drops any single data block. An empty or null list keeps the span the Record already had.
    /// </summary>
    internal class ConnectionAttributes : IConnectionAttributes
    {
        internal Server Server;
        internal string Host;
        internal int Port;
        internal string Token;
        internal bool UseSsl;
    }

    public static class ConnectionAttributeFactory
    {
        public static IConnectionAttributes CreateDirect(Server server) => new ConnectionAttributes { Server = server };

        public static IConnectionAttributes CreateSocketAnonymous(string host, int port, bool useSsl) =>
            new ConnectionAttributes { Host = host, Port = port, UseSsl = useSsl };

        public static IConnectionAttributes CreateSocketToken(string host, int port, string token, bool useSsl) =>
            new ConnectionAttributes { Host = host, Port = port, Token = token, UseSsl = useSsl };
    }

    public class Server : IServer
    {
        /// <summary>
        /// Start ignores both the configuration and the token handler in this stub, so no engine
        /// runs and no token is ever validated, unlike the real server, which starts the engine
        /// here.
        /// </summary>
        public void Start(byte[] configuration, IValidateTokenHandler mediaDbValidateTokenHandler) { }

        public void Stop() { }

        public void Dispose() { Stop(); }
    }

    public class Client : IClient
    {
        public void Open() { }

        public void Close() { }

        public IConnection Connect(IConnectionAttributes attrs) => throw NoEngine();

        public IConnection Connect(string serverName, int portNumber) => throw NoEngine();

        public IConnection Connect(IServer server) => throw NoEngine();

        public void Disconnect(IConnection connection) { }

        public void Dispose() { }

        private static ConnectionException NoEngine() => new ConnectionException("The media database engine is not available here.");
    }

    public class TableDistribution : ITableDistribution
    {
        private readonly Dictionary<string, IConnectionAttributes> _servers = new Dictionary<string, IConnectionAttributes>();

        public void AddServer(IConnectionAttributes attrs, string uniqueServerId) { _servers[uniqueServerId] = attrs; }

        public void Dispose() { _servers.Clear(); }
    }

    public class MultiProxy : IMultiProxy
    {
        public bool AreAllServersOnlineAndDataIsSynchronized(string tableName) => false;

        public bool HasAllServersBeenTriedForSynchronization(string tableName) => false;

        public bool IsTableBrowsable(string tableName) => false;

        public void Start(IConnectionAttributes attributes, string uniqueServerId) { }

        public void Start(string serverName, int portNumber, string uniqueServerId) { }

        public void Start(IServer server, string uniqueServerId) { }

        public void Stop() { }

        public void SetDistributionOfTable(string tableName, ITableDistribution tableDistribution) { }

        public void ClearDistributionOfTable(string tableName) { }

        public void SetConnectionToken(string connectionToken) { }

        public ITableReadCursor OpenTableReadCursor(params string[] tableNames) =>
            throw new MultiProxyException("The media database engine is not available here.");

        public void Dispose() { }
    }

    public class MultiClient : IMultiClient
    {
        public MultiClient(IMultiProxy multiProxy) { }

        public void Open() { }

        public void Close() { }

        public DateTime GetEarliestMediaTime(string tableName) => DateTime.MinValue;

        public TableTimeRange[] GetTableTimeRangesOfCommittedRecords(string tableName, DateTimeSlice timeRange) => new TableTimeRange[0];

        public ServerBankInfo[] GetDiskUsage(string tableName) => new ServerBankInfo[0];

        public void Dispose() { }
    }

    /// <summary>A record over a time span, made of subrecords or of one block of data.</summary>
    public class Record : IRecord
    {
        private List<SubRecord> _subRecords = new List<SubRecord>();
        private byte[] _data;

        public Record(List<SubRecord> subRecords) { SetContent(subRecords); }

        public Record(DateTime beginTimestamp, DateTime endTimestamp, byte[] data)
        {
            SetContent(beginTimestamp, endTimestamp);
            _data = data;
        }

        public DateTime BeginTimestamp { get; private set; }
        public DateTime EndTimestamp { get; private set; }
        public DateTimeSlice TimeSlice => new DateTimeSlice(BeginTimestamp, EndTimestamp);
        public long Size => _data?.Length ?? _subRecords.Sum(s => (long)(s.Data?.Length ?? 0));

        public ISubRecord[] GetSubRecords() => _subRecords.Select(s => (ISubRecord)new SubRecordView(s)).ToArray();

        public ReadOnlySharedBuffer GetUnmanagedData() =>
            new ReadOnlySharedBuffer(_data ?? _subRecords.SelectMany(s => s.Data?.ToArray() ?? new byte[0]).ToArray());

        public void SetContent(DateTime beginTime, DateTime endTime)
        {
            BeginTimestamp = beginTime;
            EndTimestamp = endTime;
        }

        public void SetContent(List<SubRecord> subRecords)
        {
            _subRecords = subRecords ?? new List<SubRecord>();
            _data = null;
            if (_subRecords.Count > 0)
                SetContent(_subRecords.Min(s => s.BeginTimestamp), _subRecords.Max(s => s.EndTimestamp));
        }

        public void Dispose() { }

        private class SubRecordView : ISubRecord
        {
            private readonly SubRecord _subRecord;
            public SubRecordView(SubRecord subRecord) { _subRecord = subRecord; }
            public DateTime BeginTimestamp => _subRecord.BeginTimestamp;
            public DateTime EndTimestamp => _subRecord.EndTimestamp;
            public ReadOnlySharedBuffer GetUnmanagedData() => _subRecord.Data;
        }
    }
}
