/*
 * Exception with only the standard constructors. SettingsForm throws it inside its own try block
 * when the port text is not a whole number from 1 to 65535, so a single catch handles both the
 * parse case and the range case.
 */
using System;

namespace VideoOS.Recorder.Failover.Service.TrayController
{
    /// <summary>
    /// The protected serialization constructor below goes with this attribute.
    /// </summary>
    [Serializable]
    public class InvalidValueException : Exception
    {
        #region Constructors

        public InvalidValueException()
        {
        }

        public InvalidValueException(string message) : base(message)
        {
        }

        public InvalidValueException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Required to enable .NET XML Serialization. For example: WCF.
        /// </summary>
        /// <param name="info">SerializationInfo.</param>
        /// <param name="context">StreamingContext.</param>
        protected InvalidValueException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        #endregion
    }
}
