// Stands in for the Log Server client (VideoOS.LogServer.Communication): the error the client raises when the
// Log Server refuses or cannot be reached.
using System;

namespace VideoOS.LogServer.Communication
{
    public class CommunicationServiceException : Exception
    {
        public CommunicationServiceException(string message) : base(message) { }
    }
}
