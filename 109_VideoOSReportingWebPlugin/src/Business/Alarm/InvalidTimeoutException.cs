/*
 * Defines a serializable exception type for the alarm code, with the usual constructors: none, a
 * message, or a message with an inner exception.
 */
namespace VideoOS.Reporting.Web.Plugin.Business.Alarm
{
    using System;

    [Serializable]
    public class InvalidTimeoutException : Exception
    {
        public InvalidTimeoutException()
        {
        }

        public InvalidTimeoutException(string message)
            : base(message)
        {
        }

        public InvalidTimeoutException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
