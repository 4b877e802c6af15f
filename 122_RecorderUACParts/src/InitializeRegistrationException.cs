/*
 * Exception type for failures while setting up registration, with the three usual constructors
 * plus the serialization one so instances can be serialized and restored.
 */
using System;
using System.Runtime.Serialization;

namespace Recorder.UACParts
{
    [Serializable]
    public class InitializeRegistrationException : Exception
    {
        public InitializeRegistrationException()
        {
        }

        public InitializeRegistrationException(string message)
            : base(message)
        {
        }

        public InitializeRegistrationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Used by the runtime when deserializing the exception.
        /// </summary>
        protected InitializeRegistrationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
