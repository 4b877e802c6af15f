/*
 * Wraps SqlConnection and SqlTransaction behind the DbConnection and DbTransaction API and tracks
 * the one transaction that commands join by default. BeginTransaction opens the connection when
 * needed and replaces the tracked transaction. DatabaseCommand.Attach reads ActiveTransaction,
 * which stays non-null until that transaction is committed, rolled back or disposed. Open,
 * ChangeDatabase, BeginTransaction, Commit and Rollback go through Run, which throws the exception
 * that DatabaseException.Wrap builds from a SqlException.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace VideoOS.Utilities.Database
{
    /// <summary>
    /// A connection to SQL Server. Opens on first use by a command; commands made by
    /// CreateCommand join the transaction begun on this connection, if one is open.
    /// SQL Server errors come as <see cref="DatabaseException"/>.
    /// </summary>
    public class DatabaseConnection : DbConnection
    {
        private readonly SqlConnection _connection;
        private DatabaseTransaction _transaction;

        public DatabaseConnection(string connectionString)
        {
            _connection = new SqlConnection(connectionString);
        }

        internal SqlConnection SqlConnection => _connection;

        /// <summary>
        /// Null when no transaction has been begun, or when the last one begun has completed.
        /// </summary>
        internal SqlTransaction ActiveTransaction => _transaction != null && !_transaction.Completed ? _transaction.SqlTransaction : null;

        public override string ConnectionString
        {
            get { return _connection.ConnectionString; }
            set { _connection.ConnectionString = value; }
        }

        public override string Database => _connection.Database;

        public override string DataSource => _connection.DataSource;

        public override string ServerVersion => _connection.ServerVersion;

        public override ConnectionState State => _connection.State;

        public override int ConnectionTimeout => _connection.ConnectionTimeout;

        public override void ChangeDatabase(string databaseName) => Run(() => _connection.ChangeDatabase(databaseName));

        public override void Open() => Run(_connection.Open);

        public override void Close() => _connection.Close();

        /// <summary>
        /// Opens the connection when it is not open yet.
        /// </summary>
        internal void EnsureOpen()
        {
            // Any state other than Open leads to Open. Attach and BeginDbTransaction call this
            // before they use the connection.
            if (_connection.State != ConnectionState.Open)
                Open();
        }

        public new DatabaseCommand CreateCommand() => new DatabaseCommand(this, null);

        public DatabaseCommand CreateCommand(string commandText) => new DatabaseCommand(this, commandText);

        public new DatabaseTransaction BeginTransaction() => (DatabaseTransaction)BeginDbTransaction(IsolationLevel.Unspecified);

        public new DatabaseTransaction BeginTransaction(IsolationLevel isolationLevel) => (DatabaseTransaction)BeginDbTransaction(isolationLevel);

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            EnsureOpen();
            SqlTransaction transaction = null;
            // Run(Action) is used, so the closure assigns the result. On a SqlException, a
            // DatabaseException is thrown and _transaction keeps its previous value.
            Run(() => transaction = _connection.BeginTransaction(isolationLevel));
            // Replaces the tracked transaction, so a previous transaction that has not completed
            // is no longer joined by commands without their own transaction.
            _transaction = new DatabaseTransaction(this, transaction);
            return _transaction;
        }

        protected override DbCommand CreateDbCommand() => CreateCommand();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _connection.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only a SqlException is converted; any other exception passes through unchanged.
        /// </summary>
        internal static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (SqlException e)
            {
                throw DatabaseException.Wrap(e);
            }
        }

        /// <summary>
        /// Same as Run(Action) for calls that return a value, such as ExecuteScalar or
        /// ExecuteReader.
        /// </summary>
        internal static T Run<T>(Func<T> function)
        {
            try
            {
                return function();
            }
            catch (SqlException e)
            {
                throw DatabaseException.Wrap(e);
            }
        }
    }

    public class DatabaseTransaction : DbTransaction
    {
        private readonly DatabaseConnection _connection;

        internal DatabaseTransaction(DatabaseConnection connection, SqlTransaction transaction)
        {
            _connection = connection;
            SqlTransaction = transaction;
        }

        internal SqlTransaction SqlTransaction { get; }

        internal bool Completed { get; private set; }

        public override IsolationLevel IsolationLevel => SqlTransaction.IsolationLevel;

        protected override DbConnection DbConnection => _connection;

        public override void Commit()
        {
            DatabaseConnection.Run(SqlTransaction.Commit);
            // Completed is set only after a successful commit. If Commit throws, the transaction
            // stays active for new commands.
            Completed = true;
        }

        public override void Rollback()
        {
            DatabaseConnection.Run(SqlTransaction.Rollback);
            // As with Commit, a failed rollback leaves Completed false.
            Completed = true;
        }

        /// <summary>
        /// A transaction neither committed nor rolled back is rolled back.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                SqlTransaction.Dispose();
                // Disposing a SqlTransaction that was neither committed nor rolled back rolls it
                // back. Completed then stops the connection from offering this transaction to
                // later commands.
                Completed = true;
            }
            base.Dispose(disposing);
        }
    }
}
