using System;
using System.Data;
using System.Linq;
using System.Threading;
using VideoOS.Utilities.Database;

namespace VideoOS.Database.Common.DataAccess
{
    /// <summary>
    /// Runs a whole unit of database work (prepare, bind, execute, read) again when SQL Server fails it with a
    /// transient error, e.g. a deadlock while the rows are read; the connection is closed first so the next attempt
    /// opens a fresh one.
    /// </summary>
    public static class DatabaseConnectionExtensions
    {
        public const int MaxAttempts = 3;

        // Deadlock victim, statistics changed, lock limit, timeout, database unavailable, connection reset/refused.
        private static readonly int[] TransientErrors = { 1205, 8628, 8645, -2, 233, 10053, 10054, 10060 };

        public static T ExecuteRetryable<T>(this DatabaseConnection connection, Func<T> work)
        {
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    return work();
                }
                catch (DatabaseException ex) when (attempt < MaxAttempts && IsTransient(ex))
                {
                    if (connection.State != ConnectionState.Closed)
                        connection.Close();
                    Thread.Sleep(200 * attempt);
                }
            }
        }

        internal static bool IsTransient(DatabaseException ex) =>
            TransientErrors.Contains(ex.Number) || (ex.Errors != null && ex.Errors.Any(e => TransientErrors.Contains(e.Number)));
    }
}
