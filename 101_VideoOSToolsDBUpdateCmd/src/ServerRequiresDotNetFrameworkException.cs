/*
 * Serializable exception that carries only a message and an optional inner exception, with the
 * usual set of four constructors.
 */
using System;
using System.Runtime.Serialization;

namespace VideoOS.Tools.DBUpdateCmd
{
    [Serializable()]
    public class ServerRequiresDotNetFrameworkException : Exception
    {
        public ServerRequiresDotNetFrameworkException() : base() { }
        public ServerRequiresDotNetFrameworkException(string message) : base(message) { }
        public ServerRequiresDotNetFrameworkException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Serialization constructor that restores the exception from a SerializationInfo so it can
        /// be deserialized.
        /// </summary>
        protected ServerRequiresDotNetFrameworkException(SerializationInfo info,
                                                         StreamingContext context)
            : base(info, context) { }
    }
}
