/*
 * Declares a disposable proxy over several servers that is also a table read-cursor factory. Each
 * Start overload takes a unique server id along with connection attributes, a server name and
 * port, or an IServer, and Stop ends the proxy.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using VideoOS.Platform.Primitives;

namespace VideoOS.Database
{
    public interface IMultiProxy : ITableReadCursorFactory, IDisposable
    {
        /// <summary>
        /// U1 marshals each bool result as one byte rather than a four-byte BOOL.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool AreAllServersOnlineAndDataIsSynchronized(string tableName);
        [return: MarshalAs(UnmanagedType.U1)]
        bool HasAllServersBeenTriedForSynchronization(string tableName);
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsTableBrowsable(string tableName);
        void Start(IConnectionAttributes attributes, string uniqueServerId);
        void Start(string serverName, int portNumber, string uniqueServerId);
        void Start(IServer server, string uniqueServerId);
        void Stop();
        void SetDistributionOfTable(string tableName, ITableDistribution tableDistribution);
        void ClearDistributionOfTable(string tableName);
        void SetConnectionToken(string connectionToken);
        ITableReadCursor OpenTableReadCursor(params string[] tableNames);
    }
}
