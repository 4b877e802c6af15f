/*
 * Raised by VmsTokenProvider for token failures; ErrorMessage repeats the message, and the inner
 * exception, when present, tells callers which failure occurred.
 */
using System;

namespace VideoOS.GatewayService.WebSocketProxy
{
    public class VmsTokenProviderException : Exception
    {
        public string ErrorMessage { get; private set; }

        public VmsTokenProviderException(string errorMessage) : base(errorMessage)
        {
            ErrorMessage = errorMessage;
        }

        public VmsTokenProviderException(string errorMessage, Exception innerException) : base(errorMessage,
            innerException)
        {
            ErrorMessage = errorMessage;
        }
    }
}
