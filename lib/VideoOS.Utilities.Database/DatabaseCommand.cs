/*
 * Wraps a SqlCommand so it can be used through the DbCommand API alongside DatabaseConnection.
 * Command text, timeout, type and parameters pass straight through to the inner command. Before
 * each execution, Attach opens the connection if it is not open and binds the inner command to the
 * connection's SqlConnection and to a transaction. Execution runs through DatabaseConnection.Run,
 * so a SqlException surfaces as a DatabaseException. DatabaseParameterCollection copies every
 * change to its list onto the SqlParameterCollection, so both hold the same parameters in the same
 * order.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace VideoOS.Utilities.Database
{
    /// <summary>
    /// A command on a <see cref="DatabaseConnection"/>. Executing opens the connection when it is
    /// closed and runs inside the connection's open transaction unless another one is set.
    /// </summary>
    public class DatabaseCommand : DbCommand
    {
        private readonly SqlCommand _command;
        private DatabaseConnection _connection;
        private DatabaseTransaction _transaction;

        internal DatabaseCommand(DatabaseConnection connection, string commandText)
        {
            _connection = connection;
            // The inner command starts on the connection's SqlConnection; Attach assigns
            // Connection again before every execution.
            _command = connection.SqlConnection.CreateCommand();
            // The wrapper owns the inner SqlParameterCollection, so parameters added through
            // Parameters or AddParameter reach the SqlCommand.
            Parameters = new DatabaseParameterCollection(_command.Parameters);
            if (commandText != null)
                _command.CommandText = commandText;
        }

        public override string CommandText
        {
            get { return _command.CommandText; }
            set { _command.CommandText = value; }
        }

        public override int CommandTimeout
        {
            get { return _command.CommandTimeout; }
            set { _command.CommandTimeout = value; }
        }

        public override CommandType CommandType
        {
            get { return _command.CommandType; }
            set { _command.CommandType = value; }
        }

        /// <summary>
        /// Kept only on this object and never passed to the inner command.
        /// </summary>
        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource
        {
            get { return _command.UpdatedRowSource; }
            set { _command.UpdatedRowSource = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return _connection; }
            // The cast throws InvalidCastException for any connection that is not a
            // DatabaseConnection. A new connection takes effect at the next Attach.
            set { _connection = (DatabaseConnection)value; }
        }

        protected override DbParameterCollection DbParameterCollection => _command.Parameters;

        protected override DbTransaction DbTransaction
        {
            get { return _transaction; }
            // Null here means a command run by Attach joins the connection's active transaction
            // instead.
            set { _transaction = (DatabaseTransaction)value; }
        }

        /// <summary>
        /// The parameters added to the command.
        /// </summary>
        public new DatabaseParameterCollection Parameters { get; }

        public void AddParameter(DatabaseParameter parameter)
        {
            Parameters.Add(parameter);
        }

        public void AddParameters(IEnumerable<DatabaseParameter> parameters)
        {
            foreach (var parameter in parameters)
                AddParameter(parameter);
        }

        public override void Cancel() => _command.Cancel();

        public override void Prepare() => DatabaseConnection.Run(_command.Prepare);

        public override int ExecuteNonQuery()
        {
            Attach();
            return DatabaseConnection.Run(_command.ExecuteNonQuery);
        }

        public override object ExecuteScalar()
        {
            Attach();
            return DatabaseConnection.Run(_command.ExecuteScalar);
        }

        public new DatabaseDataReader ExecuteReader() => (DatabaseDataReader)ExecuteDbDataReader(CommandBehavior.Default);

        public new DatabaseDataReader ExecuteReader(CommandBehavior behavior) => (DatabaseDataReader)ExecuteDbDataReader(behavior);

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            Attach();
            // Attach must run first so the reader executes on an open connection and inside the
            // chosen transaction. The resulting SqlDataReader is wrapped in a DatabaseDataReader.
            return new DatabaseDataReader(DatabaseConnection.Run(() => _command.ExecuteReader(behavior)));
        }

        /// <summary>
        /// A DatabaseParameter is returned because the collection adds its SqlParameter to the
        /// inner command.
        /// </summary>
        public new DatabaseParameter CreateParameter() => new DatabaseParameter();

        protected override DbParameter CreateDbParameter() => CreateParameter();

        private void Attach()
        {
            _connection.EnsureOpen();
            _command.Connection = _connection.SqlConnection;
            // An explicitly set transaction wins. Otherwise ActiveTransaction is used, which is
            // null once the connection's last transaction has completed, so the command then runs
            // outside any transaction.
            _command.Transaction = _transaction != null ? _transaction.SqlTransaction : _connection.ActiveTransaction;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _command.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// The parameters of a command; adding or removing one here adds it to or removes it from the command.
    /// </summary>
    public class DatabaseParameterCollection : Collection<DatabaseParameter>
    {
        private readonly SqlParameterCollection _parameters;

        internal DatabaseParameterCollection(SqlParameterCollection parameters)
        {
            _parameters = parameters;
        }

        protected override void InsertItem(int index, DatabaseParameter item)
        {
            // The inner collection is changed first. If it throws, for example because the
            // SqlParameter already belongs to another command, the base list stays unchanged and
            // both lists remain aligned by index.
            _parameters.Insert(index, item.SqlParameter);
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, DatabaseParameter item)
        {
            // Replaces the parameter at the same index in both lists, so the index-for-index match
            // is kept.
            _parameters[index] = item.SqlParameter;
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            _parameters.RemoveAt(index);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            _parameters.Clear();
            base.ClearItems();
        }
    }
}
