/*
 * Declares two serializable exception types, each with the three standard constructors.
 * InvalidParameterException is thrown with the offending property name or a reason as its message,
 * and AlarmDataLayer rethrows it unchanged.
 */
using System;

namespace VideoOS.Reporting.Web.Plugin.Alarm
{
    [Serializable()]
    public class MissingParameterException : Exception
    {
        public MissingParameterException() : base() { }
        public MissingParameterException(string message) : base(message) { }
        public MissingParameterException(string message, Exception innerException) : base(message, innerException) { }
    }

    [Serializable()]
    public class InvalidParameterException : Exception
    {
        public InvalidParameterException() : base() { }
        public InvalidParameterException(string message) : base(message) { }
        public InvalidParameterException(string message, Exception innerException) : base(message, innerException) { }
    }
}
