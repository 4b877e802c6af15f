using System;
using System.Runtime.Serialization;

namespace VideoOS.Tools.DBUpdateCmd
{
    /// <summary>
    /// The exception that is thrown when lexical or syntactic errors occur in the arguments.
    /// </summary>
    [Serializable]
    public class ArgumentListException : System.Exception
    {
        /// <summary>
        /// Initializes a new instance of the ArgumentListException class.
        /// </summary>
        public ArgumentListException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ArgumentListException class with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error</param>
        public ArgumentListException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ArgumentListException class with a specified error
        /// message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The message that describes the error</param>
        /// <param name="innerException">The exception that is the cause of the current exception</param>
        public ArgumentListException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ArgumentListException class with serialized data.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination</param>
        protected ArgumentListException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
