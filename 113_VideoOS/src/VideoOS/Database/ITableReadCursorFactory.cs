/*
 * Declares a disposable source of read cursors over one or more named tables.
 */
using System;

namespace VideoOS.Database
{
    public interface ITableReadCursorFactory : IDisposable
    {
        ITableReadCursor OpenTableReadCursor (params string[] tableNames);
    }
}
