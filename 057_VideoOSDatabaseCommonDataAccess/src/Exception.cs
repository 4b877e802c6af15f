using System;
using System.Runtime.Serialization;

namespace VideoOS.Database.Common.DataAccess
{
    /// <summary>
    /// DatabaseConnectionException
    /// </summary>
    [Serializable]
    public class DatabaseConnectionException : Exception
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DatabaseConnectionException()
            : base() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message"></param>
        public DatabaseConnectionException(string message)
            : base(message) { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message"></param>
        /// <param name="inner"></param>
        public DatabaseConnectionException(string message, Exception inner)
            : base(message, inner) { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected DatabaseConnectionException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }

    /// <summary>
    /// Wrong client-side settings of Connection string property
    /// </summary>
    [Serializable]
    public class ConnectionStringSetException : Exception
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ConnectionStringSetException()
            : base()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message"></param>
        public ConnectionStringSetException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public ConnectionStringSetException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected ConnectionStringSetException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
