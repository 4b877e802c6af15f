using System;
using System.Runtime.Serialization;

namespace VideoOS.Tools.DBUpdate
{
    /// <summary>
    /// Exception raised when an operation failed.
    /// </summary>
    [Serializable]
    public class FailedOperationException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the FailedOperationException class.
        /// </summary>
        public FailedOperationException()
        { }

        /// <summary>
        /// Initializes a new instance of the FailedOperationException class. 
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        public FailedOperationException(string message)
            : base(message)
        { }

        /// <summary>
        /// Initializes a new instance of the FailedOperationException class. 
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception, or a null reference (Nothing in Visual Basic) if 
        /// no inner exception is specified.</param>
        public FailedOperationException(string message, Exception innerException)
            : base(message, innerException)
        { }

        /// <summary>
        /// Initializes a new instance of the FailedOperationException class. 
        /// </summary>
        /// <param name="info">The data that is required to serialize or deserialize an object.</param>
        /// <param name="context">Description of the source and destination of the specified serialized stream.</param>
        protected FailedOperationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
