/*
 * Defines a serializable exception type for the alarm code, with constructors taking nothing, a
 * message, or a message plus inner exception.
 */
namespace VideoOS.Reporting.Web.Plugin.Business.Alarm
{
    using System;

    [Serializable]
    public class UnknownErrorException : Exception
    {
        public UnknownErrorException()
        {
        }

        public UnknownErrorException(string message)
            : base(message)
        {
        }

        public UnknownErrorException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
