/*
 * Exception type for a failed Event Server certificate registration, with the standard
 * constructors.
 */
using System;

namespace EventServerTaskPlugin
{
    [Serializable]
    public class EventServerCertificateRegistrationException : Exception
    {

        public EventServerCertificateRegistrationException()
        { }
        public EventServerCertificateRegistrationException(string message)
            : base(message)
        { }
        public EventServerCertificateRegistrationException(string message, Exception inner)
            : base(message, inner)
        { }
        /// <summary>
        /// Serialization constructor, which lets this [Serializable] exception be rebuilt from
        /// SerializationInfo.
        /// </summary>
        protected EventServerCertificateRegistrationException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }
    }
}
