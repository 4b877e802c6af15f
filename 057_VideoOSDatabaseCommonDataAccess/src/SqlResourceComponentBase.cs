/*
 * Wraps a database connection with helpers that build SQL command text, bind typed parameters, run
 * the command and retry some failures. A derived class prepares a command with PrepareSqlBatch or
 * PrepareStoredProcedure, appends statements with AddStatement, binds parameters, then calls
 * ExecuteNonQuery, ExecuteReader or ExecuteScalar. Each of those routes through Execute, which
 * loops until the call succeeds or CanRetryOnException turns the failure down. Retries pause the
 * thread, and they are limited both by a per-instance retry count and by a total wait time within
 * one execution. The connection, current command and open reader are instance state that each new
 * command replaces and that Dispose releases.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using VideoOS.Utilities.Database;
using System.Collections.Generic;
using Microsoft.SqlServer.Server;
using System.Linq;
using System.Threading;


namespace VideoOS.Database.Common.DataAccess
{
    /// <summary>
    /// Base for data-access components; derived classes supply logging and tracing through the
    /// abstract members and drive commands through the protected methods.
    /// </summary>
    public abstract class SqlResourceComponentBase : IDisposable
    {
        /// <summary>
        /// Selects which call Execute makes; the result lands in _dataReader, _rowsAffected or
        /// _scalarResult.
        /// </summary>
        protected enum ExecuteType
        {
            ExecuteReader,
            ExecuteNonQuery,
            ExecuteScalar
        }

        /// <summary>
        /// Static, so these three settings are shared by every component in the process; zero here
        /// means no constructor has run yet.
        /// </summary>
        private static int _sqlCommandTimeout = 0;
        private static int _deadlockPause = 2000; // milliseconds
        private static int _deadlockRetries = 20;
        /// <summary>
        /// Parameters bound since the last prepare; AddStatement flushes the batch once another
        /// statement would push this past 2000.
        /// </summary>
        internal int _numberOfParameters;
        /// <summary>
        /// Starts at -1 after each prepare so the first AddStatement returns index 0.
        /// </summary>
        internal int _lastStatementIndex;

        // Compose the sql statement
        private StringBuilder _sqlCommandText;

        /// <summary>
        /// Set once per instance and never reset, so every execution on this component draws from
        /// the same retry budget.
        /// </summary>
        private int _retriesRemaining;
        /// <summary>
        /// Reset to zero at the start of each Execute and grown by Sleep; CanRetryOnException stops
        /// retrying once it reaches 45000.
        /// </summary>
        private int _totalWaitTime;

        /// <summary>
        /// Holds the value from the last ExecuteScalar until ExecuteScalar hands it back.
        /// </summary>
        private object _scalarResult;
        private int _rowsAffected;
        /// <summary>
        /// Supplied by the connection manager or borrowed from another component; Dispose closes
        /// and disposes it.
        /// </summary>
        private DatabaseConnection _databaseConnection;
        private DatabaseCommand _databaseCommand;
        private DatabaseDataReader _dataReader;
        private string _sqlStoredProcedure;


        #region Abstract methods

        /// <summary>
        /// Declared for derived classes; nothing here calls it.
        /// </summary>
        protected abstract void MapException(DatabaseException ex);

        /// <summary>
        /// LogSql checks this first and skips building the SQL and parameter text when it is false.
        /// </summary>
        protected abstract bool IsDebugEnabled { get; }

        /// <summary>
        /// Called only when a failure that will not be retried has error number 10054.
        /// </summary>
        protected abstract void AddLogEntryDatabaseConnectionLost();

        protected abstract void LogDebug(string entry);

        protected abstract void LogWarning(string entryFormat, params object[] args);
        /// <summary>
        /// Execute writes one trace before and one after each operation; CanRetryOnException traces
        /// each exception it retries.
        /// </summary>
        protected abstract void Trace(string entry);
        protected abstract void Trace(Exception ex);
        #endregion


        #region Public accessors

        protected DatabaseConnection Connection
        {
            [DebuggerStepThrough]
            get { return _databaseConnection; }
        }
        protected DatabaseCommand Command
        {
            [DebuggerStepThrough]
            get { return _databaseCommand; }
            [DebuggerStepThrough]
            set { _databaseCommand = value; }
        }
        protected DatabaseDataReader DataReader
        {
            [DebuggerStepThrough]
            get { return _dataReader; }
            [DebuggerStepThrough]
            set { _dataReader = value; }
        }

        /// <summary>
        /// Set only by PrepareStoredProcedure and left unchanged by later text batches.
        /// </summary>
        protected string StoredProcedureName
        {
            get { return _sqlStoredProcedure; }
        }
        #endregion


        #region Construction
        /// <summary>
        /// Takes its connection from the manager and starts with no command or reader, so a Prepare
        /// method must run before anything is executed.
        /// </summary>
        protected SqlResourceComponentBase(ISqlConnectionManager sqlConnectionManager, int deadlockPause, int deadlockRetries)
        {
            if (sqlConnectionManager == null)
                throw new ArgumentNullException("sqlConnectionManager");

            // Only the first component constructed fixes the timeout, pause and retry count, so
            // later constructors ignore the values passed to them.
            if (_sqlCommandTimeout == 0)
            {
                _sqlCommandTimeout = 3600;
                _deadlockPause = deadlockPause;
                _deadlockRetries = deadlockRetries;
            }

            _databaseConnection = sqlConnectionManager.GetSqlConnection();
            _databaseCommand = null;
            _dataReader = null;
            // Copies the static retry count; the instance then uses up its own copy.
            _retriesRemaining = _deadlockRetries;
        }

        /// <summary>
        /// Shares the connection, current command and reader of an existing component, so disposing
        /// either one closes the connection both use.
        /// </summary>
        protected SqlResourceComponentBase(SqlResourceComponentBase component, int deadlockPause, int deadlockRetries)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (_sqlCommandTimeout == 0)
            {
                _sqlCommandTimeout = 3600;
                _deadlockPause = deadlockPause;
                _deadlockRetries = deadlockRetries;
            }

            _databaseConnection = component.Connection;
            Command = component.Command;
            DataReader = component.DataReader;
            // The retry budget is not copied; this instance starts with the full count.
            _retriesRemaining = _deadlockRetries;
        }
        #endregion


        #region Implementation of helper methods


        /// <summary>
        /// Disposing the reader before anything else runs is needed because a connection with an
        /// open reader cannot run another command.
        /// </summary>
        private void CloseReader()
        {
            if (_dataReader != null)
            {
                _dataReader.Dispose();
                _dataReader = null;
            }
        }


        /// <summary>
        /// Disposes the current command, which drops all parameters bound to it.
        /// </summary>
        private void CloseCommand()
        {
            if (_databaseCommand != null)
            {
                _databaseCommand.Dispose();
                _databaseCommand = null;
            }
        }


        /// <summary>
        /// Stored procedures start with a 1000-character builder, which is plenty for just the
        /// procedure name.
        /// </summary>
        private void PrepareNewCommand()
        {
            PrepareNewCommand(1000);
        }


        /// <summary>
        /// Starts a fresh command: the old reader and command are disposed, the text builder and
        /// counters are reset, and the static timeout is applied.
        /// </summary>
        private void PrepareNewCommand(int lengthEstimate)
        {
            // Ensure that any opened reader is closed
            CloseReader();
            // Parameters bound before this point belonged to the disposed command, so bind
            // parameters only after a Prepare call or an AddStatement that may flush.
            CloseCommand();

            // Create a command and set defaults
            _databaseCommand = _databaseConnection.CreateCommand();
            _databaseCommand.CommandTimeout = _sqlCommandTimeout;

            // Create a string builder for the command text
            _sqlCommandText = new StringBuilder(lengthEstimate);
            _numberOfParameters = 0;
            _lastStatementIndex = -1;
        }

        /// <summary>
        /// Runs the prepared command with the requested call; on failure it asks
        /// CanRetryOnException and loops, otherwise it rethrows or wraps the exception.
        /// </summary>
        private void Execute(ExecuteType executeType, CommandBehavior behavior)
        {
            // PrepareSqlBatch or PrepareStoredProcedure must have been called first.
            if (_databaseCommand == null)
                throw new NoNullAllowedException("No command prepared");

            // Ensure that any opened reader is closed
            CloseReader();

            // The text is copied from the builder once per execution, so statements added after
            // this call only appear in the next execution.
            DbCommand command = _databaseCommand;
            command.CommandText = _sqlCommandText.ToString();
            
            try
            {
                bool retryOperation = true;

                Trace(string.Format(CultureInfo.InvariantCulture, "Starting SQL operation {0}", command.CommandText));
                // The wait-time limit applies per execution, while the retry count keeps falling
                // across executions.
                _totalWaitTime = 0;
                while (retryOperation)
                {
                    // A failed attempt leaves retryOperation true, so the loop reruns the same
                    // command text and parameters.
                    try
                    {
                        // Make sure the connection is open
                        if (_databaseConnection.State != ConnectionState.Open)
                        {
                            // CanExceptionBeRetried closes the connection after connection-type
                            // errors, so this reopen is what lets the next pass reach the server.
                            _databaseConnection.Open();
                        }

                        // Execute the command
                        switch (executeType)
                        {
                            case ExecuteType.ExecuteReader:
                                // The reader stays open for the caller and is disposed by the next
                                // Execute, the next prepare or Dispose.
                                _dataReader = _databaseCommand.ExecuteReader(behavior);
                                break;

                            case ExecuteType.ExecuteNonQuery:
                                _rowsAffected = command.ExecuteNonQuery();
                                break;

                            case ExecuteType.ExecuteScalar:
                                _scalarResult = command.ExecuteScalar();
                                break;
                        }

                        retryOperation = false;
                    }
                    catch (OutOfMemoryException)
					{ 
                        // Out-of-memory is rethrown at once so it is never counted as a retryable
                        // failure.
                        throw;
                    }
                    catch (Exception ex)
                    {
                        // When this returns true it has already slept and taken one retry, and
                        // control loops back for another attempt.
                        if (!CanRetryOnException(ex))
                        {
                            DatabaseException dbException = ex as DatabaseException;
                            // 10054 is the same number CanExceptionBeRetried treats as a
                            // connection reset; here the retries are used up, so a lost-connection
                            // entry and a warning are logged before rethrowing.
                            if ((dbException != null) && (dbException.Number == 10054))
                            {
                                AddLogEntryDatabaseConnectionLost();
                                int errorNumber = dbException == null ? 0 : dbException.Number;
                                LogWarning("Failed to execute command. Error: ({0}) {1}", errorNumber, ex.Message);
                                throw;
                            }

                            // An InvalidOperationException that can no longer be retried is
                            // rethrown as a DatabaseConnectionException that carries its inner
                            // exception.
                            if (ex is InvalidOperationException)
                            {
                                // No Connection -> Use general exception handling to Handle this, and close logging so that
                                // failed operation is recorded.
                                throw new DatabaseConnectionException("Error connecting to database", ex.InnerException);
                            }

                            // Rethrow exception
                            throw;
                        }
                    }
                }
            }
            finally
            {
                // Runs on success and on every throw, so each start trace has a matching
                // completion trace.
                Trace("SQL operation completed");
            }
        }


        /// <summary>
        /// Decides whether Execute should try again and, when it says yes, pauses and uses up one
        /// retry before returning. Example with a 5000 ms pause and 20 retries: after nine pauses
        /// the total wait is 45000, the wait check fails, and the tenth failure is thrown, so the
        /// time limit rather than the count ends the loop.
        /// </summary>
        private bool CanRetryOnException(Exception exception)
        {
            // Can retry on dead lock, time out etc?
            const int retryWaitTime = 45000;
            DatabaseException dbException = exception as DatabaseException;
            // Both limits must hold: retries left and less than 45000 ms waited so far in this
            // execution.
            if (_retriesRemaining > 0 && _totalWaitTime < retryWaitTime)
            {
                // Connection failures surface as InvalidOperationException, and they get a pause
                // and retry without any error-number check.
                if (exception is InvalidOperationException)
                {
                    // Now the try to reconnect routine in DatabaseConnection class disables pools after first failed connect.
                    // If connection fail the previous attempts to executing SQL fails immediately, but we don't want to fail until after
                    // we have tried with connecting.
                    Sleep(_deadlockPause);
                    _retriesRemaining--;
                    return true;
                }

                // Any other exception that is not a DatabaseException is never retried.
                if (dbException == null)
                {
                    Trace(
                        string.Format(CultureInfo.InvariantCulture, "Fatal Error: Unknown exception in CanRetryOnException {0}", exception));
                    return false;
                }

                // Only errors on the lists in CanExceptionBeRetried are retried; anything else
                // fails at once.
                if (!CanExceptionBeRetried(dbException))
                {
                    if (_retriesRemaining == 0)
                    {
                        Trace(string.Format(CultureInfo.InvariantCulture,
                                                          "Exhausted all retries for accessing database. Total wait time:{0} (Exception {1})",
                                                          _totalWaitTime, dbException));
                    }
                    return false;
                }
                Trace("An exception has been detected, will retry momentarily");
                Trace(exception);
                // The pause comes before the decrement, so the wait is recorded in _totalWaitTime
                // even on the last allowed retry.
                Sleep(_deadlockPause);
                _retriesRemaining--;
                return true;
            }
            // Reached once retries or wait time are used up, whatever the exception.
            return false;
        }


        /// <summary>
        /// Every pause goes through here so the total wait that CanRetryOnException limits stays
        /// accurate.
        /// </summary>
        private void Sleep(int milliseconds)
        {
            _totalWaitTime += milliseconds;
            Thread.Sleep(milliseconds);
        }


        // Lookup dead lock and timeout conditions
        private bool CanExceptionBeRetried(DatabaseException ex)
        {
            // Checks each error in the exception and returns true at the first number on either
            // list; the first list covers locking and concurrency errors, the second covers
            // connection-level errors, for which the connection is also closed so Execute reopens
            // it.
            const int idDeadlockVictim = 1205;
            const int idStatisticsChanged = 8628;
            const int idLocklimitreached = 8645;
            const int idConnectionReset = 10054;
            const int idWouldBlock = 1225;
            const int idDatabaseUnavailable = 233;
            const int idDatabaseUnavailable2 = 10053;
            const int idTimeout = -2;
            const int idConnectionRefused = 10060;
            const int idServerBusy = 983;
            const int idDatabasemoving = 976;


            // We cannot use Severity as the primary check - Connection failures may 
            // have a lower severity
            foreach (DatabaseError error in ex.Errors)
            {

                // These errors leave the connection usable, so the statement is simply retried on
                // it.
                if (
                    error.Number == idDeadlockVictim || // Dead Lock Victim
					error.Number == idStatisticsChanged ||
					error.Number == idLocklimitreached ||
                    error.Number == 2801 //Error 2801, Severity 16, State 3 due to concurrency change.
                    )
                {
                    return true;
                }

                // Error 1225 only counts when the exception's class is 20; the other numbers match
                // at any class.
                if (error.Number == idDatabaseUnavailable || error.Number == idDatabaseUnavailable2 || // Database not available
                    error.Number == idConnectionReset || // Connection reset
                    error.Number == idTimeout || // Timeout
                    error.Number == idConnectionRefused || // Connection refused
                    error.Number == idServerBusy || // the server is busy
                    error.Number == idDatabasemoving || // Database is moving
                    (error.Number == idWouldBlock && ex.Class == 20)) // would block
                {
                    // If we have a severe connection error we should close the connection and start from scratch.
                    // Close connection (which is actually a pool) will ensure that a new connection will be opened which should succeed
                    if (Connection.State != ConnectionState.Closed)
                        Connection.Close();

                    return true;
                }
            }
            // None of the errors matched, so the caller rethrows.
            return false;
        }


        #endregion


        #region Implementation of generic command handling


        /// <summary>
        /// Text batch with the default 1000-character estimate.
        /// </summary>
        protected DatabaseCommand PrepareSqlBatch()
        {
            return PrepareSqlBatch(1000);
        }

        /// <summary>
        /// Starts a new text batch; the builder's starting size is capped at 65536 characters
        /// however large the estimate is.
        /// </summary>
        protected DatabaseCommand PrepareSqlBatch(int lengthEstimate)
        {
            PrepareNewCommand(Math.Min(lengthEstimate, 65536));
            _databaseCommand.CommandType = CommandType.Text;
            return _databaseCommand;
        }

        /// <summary>
        /// The builder holds only the procedure name, which becomes the command text at execution;
        /// parameters are bound by name afterwards.
        /// </summary>
        protected DatabaseCommand PrepareStoredProcedure(string storedProcedure)
        {
            PrepareNewCommand();
            _databaseCommand.CommandType = CommandType.StoredProcedure;
            _sqlStoredProcedure = storedProcedure; // For debug/logging purpose
            _sqlCommandText.Append(storedProcedure);
            return _databaseCommand;
        }

        /// <summary>
        /// For statements with no parameters; the returned index is dropped.
        /// </summary>
        protected void AddStatement(string sqlStatement)
        {
            AddStatement(sqlStatement, 0);
        }

        protected int AddStatement(string sqlStatement, int numberOfParameters)
        {
            return AddStatement(sqlStatement, numberOfParameters, true);
        }

        /// <summary>
        /// Appends one statement and returns its index within the current batch. The text goes
        /// through string.Format with the index as argument {0}, so each statement can build unique
        /// parameter names, and literal braces must be doubled. Example: with 1990 parameters
        /// pending, a statement needing 20 makes 2010, which is over 2000, so the batch runs first
        /// and this statement becomes index 0 with a count of 20.
        /// </summary>
        protected int AddStatement(string sqlStatement, int numberOfParameters, bool allowExecute)
        {
            // With allowExecute false the statement is appended even past 2000, so the caller
            // keeps the pending batch together.
            if (allowExecute && (_numberOfParameters + numberOfParameters > 2000))
            {
                FlushBatch();
            }

            // Counted after any flush, so the new batch starts its count with this statement's
            // parameters.
            _numberOfParameters += numberOfParameters;
            _lastStatementIndex++;
            _sqlCommandText.AppendLine(string.Format(CultureInfo.InvariantCulture, sqlStatement, _lastStatementIndex));

            return _lastStatementIndex;
        }


        #endregion


        #region Methods to bind parameters to the current command


        /// <summary>
        /// Binds DBNull while keeping the SQL type, so the server still knows the column type for a
        /// missing value.
        /// </summary>
        protected DatabaseParameter BindNullValue(string parameterName, SqlDbType type)
        {
            var param = new DatabaseParameter(parameterName, DBNull.Value);
            param.IsNullable = true;
            param.SqlDbType = type;
            _databaseCommand.AddParameter(param);
            return param;
        }

        // bool
        protected DatabaseParameter BindBoolean(string parameterName, bool parameterValue)
        {
            var param = new DatabaseParameter(parameterName, parameterValue);
            param.SqlDbType = SqlDbType.Bit;
            _databaseCommand.AddParameter(param);
            return param;
        }

        /// <summary>
        /// A null nullable value binds as a typed null; otherwise the plain overload does the work.
        /// </summary>
        protected DatabaseParameter BindBoolean(string parameterName, bool? parameterValue)
        {
            if (parameterValue == null)
            {
                return BindNullValue(parameterName, SqlDbType.Bit);
            }

            return BindBoolean(parameterName, parameterValue.Value);
        }

        // byte
        protected DatabaseParameter BindByte(string parameterName, byte parameterValue)
        {
            var param = new DatabaseParameter(parameterName, parameterValue);
            param.SqlDbType = SqlDbType.TinyInt;
            _databaseCommand.AddParameter(param);
            return param;
        }

        // DateTime
        protected DatabaseParameter BindDateTime(string parameterName, DateTime parameterValue)
        {
            var param = new DatabaseParameter(parameterName, parameterValue);
            param.SqlDbType = SqlDbType.DateTime;
            _databaseCommand.AddParameter(param);
            return param;
        }

        /// <summary>
        /// Same as the non-nullable overload but routes null to BindNullValue.
        /// </summary>
        protected DatabaseParameter BindDateTime(string parameterName, DateTime? parameterValue)
        {
            if (parameterValue == null)
            {
                return BindNullValue(parameterName, SqlDbType.DateTime);
            }
            var param = new DatabaseParameter(parameterName, parameterValue);
            param.SqlDbType = SqlDbType.DateTime;
            _databaseCommand.AddParameter(param);
            return param;
        }

        // DateTime2
        protected DatabaseParameter BindDateTime2(string parameterName, DateTime parameterValue)
        {
            var param = new DatabaseParameter(parameterName, parameterValue);
            param.SqlDbType = SqlDbType.DateTime2;
            _databaseCommand.AddParameter(param);
            return param;
        }

        /// <summary>
        /// Binds as DateTime2 rather than DateTime, the only difference from BindDateTime.
        /// </summary>
        protected DatabaseParameter BindDateTime2(string parameterName, DateTime? parameterValue)
        {
            if (!parameterValue.HasValue) return BindNullValue(parameterName, SqlDbType.DateTime2);

            var param = new DatabaseParameter(parameterName, parameterValue);
            param.SqlDbType = SqlDbType.DateTime2;
            _databaseCommand.AddParameter(param);
            return param;
        }

        // Integer
        protected DatabaseParameter BindInt(string parameterName, int parameterValue)
        {
            var param = new DatabaseParameter(parameterName, parameterValue);
            param.SqlDbType = SqlDbType.Int;
            _databaseCommand.AddParameter(param);
            return param;
        }

        protected DatabaseParameter BindInt(string parameterName, int? parameterValue)
        {
            if (parameterValue == null)
            {
                return BindNullValue(parameterName, SqlDbType.Int);
            }
            var param = new DatabaseParameter(parameterName, parameterValue);
            param.SqlDbType = SqlDbType.Int;
            _databaseCommand.AddParameter(param);
            return param;
        }

        // short
        protected DatabaseParameter BindShort(string parameterName, short parameterValue)
        {
            var param = new DatabaseParameter(parameterName, parameterValue);
            param.SqlDbType = SqlDbType.SmallInt;
            _databaseCommand.AddParameter(param);
            return param;
        }

        // long
        protected DatabaseParameter BindLong(string parameterName, long parameterValue)
        {
            var param = new DatabaseParameter(parameterName, parameterValue);
            param.SqlDbType = SqlDbType.BigInt;
            _databaseCommand.AddParameter(param);
            return param;
        }

        // Guid
        protected DatabaseParameter BindUniqueIdentifier(string parameterName, Guid parameterValue)
        {
            var param = new DatabaseParameter(parameterName, parameterValue);
            param.SqlDbType = SqlDbType.UniqueIdentifier;
            _databaseCommand.AddParameter(param);
            return param;
        }

        protected DatabaseParameter BindUniqueIdentifier(string parameterName, Guid? parameterValue)
        {
            if (parameterValue == null)
            {
                return BindNullValue(parameterName, SqlDbType.UniqueIdentifier);
            }
            var param = new DatabaseParameter(parameterName, parameterValue);
            param.SqlDbType = SqlDbType.UniqueIdentifier;
            _databaseCommand.AddParameter(param);
            return param;
        }

        // Simple Text
        protected DatabaseParameter BindText(string parameterName, string parameterValue, bool allowNull)
        {
            // Routes text through BindString as NText, so allowNull decides between a typed null
            // and an empty string.
            return BindString(parameterName, parameterValue, 0x3fffffff, allowNull, SqlDbType.NText);
        }

        // Simple Xml
        protected DatabaseParameter BindXml(string parameterName, string parameterValue, bool allowNull)
        {
            // Rejects an xml string longer than the limit passed to BindString.
            if (parameterValue != null && parameterValue.Length > 2147483647)
                throw new ArgumentOutOfRangeException("parameterValue",
                                                      "The length of the xml string cannot be longer than Int32.MaxValue.");

            return BindString(parameterName, parameterValue, 2147483647, allowNull, SqlDbType.Xml);
        }

        // String - NVarChar(Max)
        protected DatabaseParameter BindStringMax(string parameterName, string parameterValue)
        {
            // Never binds null: a null string becomes empty.
            return BindString(parameterName, parameterValue, 2147483647, false, SqlDbType.NVarChar);
        }

        /// <summary>
        /// With allowNull true, both null and empty strings bind as a typed null.
        /// </summary>
        protected DatabaseParameter BindStringMax(string parameterName, string parameterValue, bool allowNull)
        {
            return BindString(parameterName, parameterValue, 2147483647, allowNull, SqlDbType.NVarChar);
        }

        // String
        protected DatabaseParameter BindString(string parameterName, string parameterValue, int maxLength, bool allowNull,
                                               SqlDbType type)
        {
            // Do we allow null values
            if (allowNull)
            {
                // Empty strings count as null here, so with allowNull an empty value is never
                // stored as an empty string.
                if (string.IsNullOrEmpty(parameterValue))
                {
                    return BindNullValue(parameterName, type);
                }
            }
            else if (parameterValue == null)
            {
                // Without allowNull a null becomes an empty string, which keeps the length check
                // below from failing on null.
                parameterValue = string.Empty;
            }

            // Limit the size of the string to not clobber SQL
            if (maxLength > 0 && parameterValue.Length > maxLength)
            {
                // Silent truncation: with maxLength 50, a 60-character value is bound as its first
                // 50 characters; a maxLength of zero or less turns the limit off.
                parameterValue = parameterValue.Substring(0, maxLength);
            }

            var param = new DatabaseParameter(parameterName, parameterValue);
            param.SqlDbType = type;
            _databaseCommand.AddParameter(param);
            return param;
        }

			
		// Table Value Parameters
        protected DatabaseParameter BindTable(string parameterName, string typeName, IEnumerable<SqlDataRecord> rows,
                                              bool convertEmptyToNull)
        {
            // Any() reads the sequence once here before the parameter reads it again, so the
            // sequence must be re-enumerable; with convertEmptyToNull an empty sequence binds as a
            // null value.
            if (convertEmptyToNull && !rows.Any())
            {
                rows = null;
            }

            // A Structured parameter needs TypeName set to the table type on the server.
            var param = new DatabaseParameter(parameterName, rows);
            param.TypeName = typeName;
            param.SqlDbType = SqlDbType.Structured;
            _databaseCommand.AddParameter(param);
            return param;
        }


        #endregion


        #region Implementation of methods working on the current command


        /// <summary>
        /// Returns the affected-row count that Execute stored in _rowsAffected.
        /// </summary>
        protected int ExecuteNonQuery()
        {
            LogSql("ExecuteNonQuery");
            Execute(ExecuteType.ExecuteNonQuery, CommandBehavior.Default);
            return _rowsAffected;
        }

        /// <summary>
        /// The returned reader stays owned by this component and is disposed when the next command
        /// is prepared or executed.
        /// </summary>
        protected DatabaseDataReader ExecuteReader()
        {
            LogSql("ExecuteReader");
            Execute(ExecuteType.ExecuteReader, CommandBehavior.Default);
            return _dataReader;
        }

        protected object ExecuteScalar()
        {
            LogSql("ExecuteScalar");
            Execute(ExecuteType.ExecuteScalar, CommandBehavior.Default);
            return _scalarResult;
        }

        /// <summary>
        /// Runs everything appended so far and starts a new text batch sized to the old builder's
        /// capacity, so counters reset and earlier parameters are gone with the old command.
        /// </summary>
        protected void FlushBatch()
        {
            ExecuteNonQuery();
            PrepareSqlBatch(_sqlCommandText.Capacity);
        }


        /// <summary>
        /// Writes the command text and each parameter's name and value to the debug log when
        /// debugging is enabled.
        /// </summary>
        private void LogSql(string method)
        {
            try
            {
                if (!IsDebugEnabled)
                {
                    return;
                }

                string text = string.Format(CultureInfo.InvariantCulture, "{0}:\r\n{1}", method,
                                            _sqlCommandText);
                // Parameters are listed after the text as name=value pairs inside braces.
                if(_databaseCommand.Parameters.Count()>0)
                {
                    text += "\tPARAMETERS {";
                    foreach(DatabaseParameter param in _databaseCommand.Parameters)
                    {
                        text += string.Format(CultureInfo.InvariantCulture, "{0}={1};",param.ParameterName,param.Value);
                    }
                    text += "}\r\n";
                }
                LogDebug(text);
            }
            catch (OutOfMemoryException)
            {
                // Out-of-memory is passed on; any other logging failure is swallowed so logging
                // never stops the command from running.
                throw;
            }
            catch
            {
                // Ignore any exceptions
            }
        }


        #endregion

		/// <summary>
		/// Releases the reader, then the command, then closes and disposes the connection; a
		/// component built from another one disposes the connection they share.
		/// </summary>
		public void Dispose()
        {
            CloseReader();
            CloseCommand();

            // Closing before disposing also covers a connection that CanExceptionBeRetried closed
            // earlier, since Close is skipped when it is already closed.
            if (_databaseConnection.State != ConnectionState.Closed)
            {
                _databaseConnection.Close();
            }
            _databaseConnection.Dispose();
        }

    }
}
