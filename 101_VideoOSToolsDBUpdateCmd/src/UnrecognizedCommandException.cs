/*
 * Thrown by LookupCommand when a command name matches no alias; it carries only a message and an
 * optional inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace VideoOS.Tools.DBUpdateCmd
{
    [Serializable()]
    public class UnrecognizedCommandException : Exception
    {
        public UnrecognizedCommandException() : base() { }
        public UnrecognizedCommandException(string message) : base(message) { }
        public UnrecognizedCommandException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Serialization constructor that passes the stored data on to the base Exception.
        /// </summary>
        protected UnrecognizedCommandException(SerializationInfo info,
                                               StreamingContext context)
            : base(info, context) { }
    }
}
