/*
 * Exception carrying a list of ErrorItem entries alongside the usual message and inner exception.
 * Its Message combines the base message with the first error's number and description. Logger.Log
 * sets Logged after writing the exception and uses the first error number as the event number.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace VideoOS.Reporting.Web.Plugin.Base
{
    [Serializable()]
    public class ReportServerException : Exception
    {
        /// <summary>
        /// Property to get if the current exception is already logged.
        /// </summary>
        public bool Logged { get; set; }

        /// <summary>
        /// List of errors.
        /// </summary>
        public List<ErrorItem> Errors = new List<ErrorItem>();

        public ReportServerException() : base() { }
        public ReportServerException(string message) : base(message) { }
        /// <summary>
        /// The code-based constructors add one ErrorItem with no description, so Message shows only
        /// the number.
        /// </summary>
        public ReportServerException(int errorCode) : base()
        {
            Errors.Add(new ErrorItem(errorCode, null));
        }

        public ReportServerException(int errorCode, string message) : base(message)
        {
            Errors.Add(new ErrorItem(errorCode, null));
        }

        public ReportServerException(int errorCode, string message, Exception innerException) : base(message, innerException)
        {
            Errors.Add(new ErrorItem(errorCode, null));
        }

        /// <summary>
        /// Uses the given list as Errors in place of the initial empty one.
        /// </summary>
        public ReportServerException(string message, List<ErrorItem> errors, Exception innerException) : base(message, innerException)
        {
            Errors = errors;
        }

        /// <summary>
        /// Overrides the Message property and returns the exception message.
        /// </summary>
        public override string Message
        {
            // Example: with base message Timeout and Errors[0] holding 42 and description Read,
            // the result is "Timeout; Report Server error number: 42 [Read]". With no errors the
            // base message is returned alone. With an empty base message only the error text is
            // returned, or null when there are no errors either.
            get
            {
                string errorMessage = null;

                if (Errors.Count > 0)
                {
                    errorMessage = "Report Server error number: " + Errors[0].ErrorNumber.ToString(CultureInfo.InvariantCulture);
                    if (!string.IsNullOrEmpty(Errors[0].ErrorDescription))
                    {
                        errorMessage = errorMessage + " [" + Errors[0].ErrorDescription + "]";
                    }
                }
                if (string.IsNullOrEmpty(base.Message))
                {
                    return errorMessage;
                }
                else
                {
                    if (errorMessage == null)
                    {
                        return base.Message;
                    }
                    else
                    {
                        return base.Message + "; " + errorMessage;
                    }
                }
            }
        }
    }
}
