/*
 * Defines a serializable exception type for the alarm code, with constructors taking nothing, a
 * message, or a message plus inner exception.
 */
namespace VideoOS.Reporting.Web.Plugin.Business.Alarm
{
    using System;

    [Serializable]
    public class InvalidTokenException : Exception
    {
        public InvalidTokenException()
        {
        }

        public InvalidTokenException(string message)
            : base(message)
        {
        }

        public InvalidTokenException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
