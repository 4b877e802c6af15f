using System;
using System.Runtime.Serialization;

namespace VideoOS.IO.Drivers.DriverFrameworkShared
{
    /// <summary>
    /// This exception is used to communicate errors from driver process to loader. 
    /// </summary>
    [Serializable]
    public class DriverProxyException : Exception
    {
        /// <summary>
        /// Communication with hardware fails wrt logging on with user/password
        /// </summary>
        public const int LogOnIssue = 1001;

        /// <summary>
        /// Communication with hardware fails
        /// </summary>
        public const int CommunicationIssue = 1002;
        

        /// <summary>
        /// An error code that can be used to distinguish between different kinds of errors. Driver process might throw
        /// specific error codes when something happens like error logging on to hardware ...
        /// Values are driver specific.
        /// </summary>
        public int ErrorCode {get; private set;}

        /// <summary>
        /// Constructor
        /// </summary>
        public DriverProxyException()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Human readable message that describes the exception</param>
        public DriverProxyException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="location">Free text used to describe where a problem occurs</param>
        /// <param name="message">Human readable message that describes the exception</param>
        public DriverProxyException(string location, string message)
            : base(location + ": " + message)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Human readable message that describes the exception</param>
        /// <param name="errorCode">Extra information describing the type of error - should be a driver specific value</param>
        public DriverProxyException(string message, int errorCode)
            : base(message)
        {
            // ErrorCode keeps its default of zero in every constructor that takes no errorCode
            // argument, so zero means no code was given, not a driver-specific value of zero.
            ErrorCode = errorCode;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Human readable message that describes the exception</param>
        /// <param name="inner">The exception that is the cause of the current exception.</param>
        public DriverProxyException(string message, Exception inner):base(message, inner)
        {
            
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Human readable message that describes the exception</param>
        /// <param name="inner">The exception that is the cause of the current exception.</param>
        /// <param name="errorCode">Extra information describing the type of error - should be a driver specific value</param>
        public DriverProxyException(string message, Exception inner, int errorCode)
            : base(message, inner)
        {
            // This is the only constructor that keeps both an inner cause and a code. The other
            // constructors that take an inner exception leave ErrorCode at zero.
            ErrorCode = errorCode;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The System.Runtime.Serialization.StreamingContext that contains contextual information about the source or destination.</param>
        protected DriverProxyException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The key must match the one written in GetObjectData. Renaming the property changes
            // the key on both sides at once through nameof, but a peer built from the older name
            // would then fail this read with a SerializationException.
            ErrorCode = info.GetInt32(nameof(ErrorCode));
        }

        /// <summary>
        /// Serialize method
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The System.Runtime.Serialization.StreamingContext that contains contextual information about the source or destination.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base data has to be written first, because the deserializing constructor calls
            // the base constructor before it reads ErrorCode back. Leaving out either call drops
            // the message and stack or drops the code when the exception crosses the process
            // boundary.
            base.GetObjectData(info, context);
            // Without this value the exception would arrive in the other process with ErrorCode
            // reset to zero.
            info.AddValue(nameof(ErrorCode), ErrorCode);
        }
    }
}
