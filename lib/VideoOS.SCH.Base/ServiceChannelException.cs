/*
 * Exception that carries a list of numbered errors. Every constructor routes to the last one,
 * which guarantees that Errors is never null. Example: (42, "bad") gives the message "Service
 * Channel error 42: bad" with one ErrorItem, and (42) gives "Service Channel error 42." with an
 * item whose description is null.
 */
using System;
using System.Collections.Generic;

namespace VideoOS.SCH.Base
{
    /// <summary>
    /// Exception of the Service Channel, carrying the numbered errors that caused it.
    /// </summary>
    [Serializable]
    public class ServiceChannelException : Exception
    {
        [Serializable]
        public class ErrorItem
        {
            public int ErrorNumber { get; set; }
            public string ErrorDescription { get; set; }

            public ErrorItem(int errorNumber, string errorDescription)
            {
                ErrorNumber = errorNumber;
                ErrorDescription = errorDescription;
            }
        }

        public List<ErrorItem> Errors { get; private set; }

        /// <summary>
        /// Message only, so Errors starts empty.
        /// </summary>
        public ServiceChannelException(string message)
            : this(message, new List<ErrorItem>(), null)
        {
        }

        public ServiceChannelException(int errorNumber)
            : this(errorNumber, null)
        {
        }

        public ServiceChannelException(int errorNumber, string errorDescription)
            : this("Service Channel error " + errorNumber + (errorDescription == null ? "." : ": " + errorDescription),
                   new List<ErrorItem> { new ErrorItem(errorNumber, errorDescription) }, null)
        {
        }

        public ServiceChannelException(string message, List<ErrorItem> errors, Exception innerException)
            : base(message, innerException)
        {
            // A null list becomes an empty one, so readers can iterate Errors without a null
            // check.
            Errors = errors ?? new List<ErrorItem>();
        }
    }
}
