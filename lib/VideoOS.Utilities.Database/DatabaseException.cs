/*
 * Replaces SqlException with DatabaseException, which copies each SqlError into an immutable
 * DatabaseError held by a DatabaseErrorCollection. The top-level Number, Class and State come from
 * the SqlException, which reports those of its first error. Wrap builds the exception with the
 * SqlException's own message and keeps it as the inner exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace VideoOS.Utilities.Database
{
    /// <summary>
    /// A SQL Server error, raised by the Database* classes in place of SqlException (which is the
    /// inner exception). Number and Class are those of the first error.
    /// </summary>
    public class DatabaseException : Exception
    {
        /// <summary>
        /// innerException must not be null: the base call accepts null, but reading
        /// innerException.Errors then throws NullReferenceException.
        /// </summary>
        public DatabaseException(string message, SqlException innerException) : base(message, innerException)
        {
            var errors = new List<DatabaseError>();
            // Errors are copied in SqlException order, so Errors[0] matches Number and Class
            // below.
            foreach (SqlError error in innerException.Errors)
                errors.Add(new DatabaseError(error.Number, error.Class, error.State, error.Message, error.Procedure, error.LineNumber, error.Server));
            Errors = new DatabaseErrorCollection(errors);
            Number = innerException.Number;
            Class = innerException.Class;
            State = innerException.State;
        }

        public int Number { get; }

        public byte Class { get; }

        public byte State { get; }

        public DatabaseErrorCollection Errors { get; }

        /// <summary>
        /// Keeps e.Message unchanged, so the wrapper's Message equals the SQL Server text of the
        /// first error.
        /// </summary>
        internal static DatabaseException Wrap(SqlException e) => new DatabaseException(e.Message, e);
    }

    public class DatabaseError
    {
        public DatabaseError(int number, byte errorClass, byte state, string message, string procedure, int lineNumber, string server)
        {
            Number = number;
            Class = errorClass;
            State = state;
            Message = message;
            Procedure = procedure;
            LineNumber = lineNumber;
            Server = server;
        }

        public int Number { get; }
        public byte Class { get; }
        public byte State { get; }
        public string Message { get; }
        public string Procedure { get; }
        public int LineNumber { get; }
        public string Server { get; }

        /// <summary>
        /// Only the message, without number, procedure or line.
        /// </summary>
        public override string ToString() => Message;
    }

    public class DatabaseErrorCollection : IEnumerable<DatabaseError>
    {
        /// <summary>
        /// Holds the list it is given without copying it, so later changes to that list show
        /// through Count and the indexer.
        /// </summary>
        private readonly IList<DatabaseError> _errors;

        public DatabaseErrorCollection(IList<DatabaseError> errors)
        {
            _errors = errors;
        }

        public int Count => _errors.Count;

        /// <summary>
        /// An index outside 0..Count-1 throws from the underlying list.
        /// </summary>
        public DatabaseError this[int index] => _errors[index];

        public IEnumerator<DatabaseError> GetEnumerator() => _errors.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
