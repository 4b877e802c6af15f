/*
 * Serializable exception that carries only a message and an optional inner exception, with the
 * usual set of constructors.
 */
using System;
using System.Runtime.Serialization;

namespace VideoOS.Tools.DBUpdateCmd
{
    [Serializable()]
    public class ServerRequiresRestartException : Exception
    {
        public ServerRequiresRestartException() : base() { }
        public ServerRequiresRestartException(string message) : base(message) { }
        public ServerRequiresRestartException(string message, Exception innerException) : base(message, innerException) { }
        
        /// <summary>
        /// Lets the exception be rebuilt from serialized data by passing SerializationInfo to the
        /// base class.
        /// </summary>
        protected ServerRequiresRestartException(SerializationInfo info,
                                                 StreamingContext context)
            : base(info, context) { }
    }
}
