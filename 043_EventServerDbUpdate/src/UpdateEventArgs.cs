/*
 * Event data with one text message, set only through the constructor.
 */
using System;

namespace EventServerDbUpdate
{
    public class UpdateEventArgs : EventArgs
    {
        public string Message { get; private set; }

        public UpdateEventArgs(string message)
        {
            Message = message;
        }
    }
}
