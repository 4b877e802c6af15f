/*
 * Carries a single DateTime to event handlers, and the value can be reassigned after construction.
 */
using System;

namespace VideoOS.RemoteClient.UI.Common.WPF.Timeline.Events
{
    public class DateTimeEventArgs : EventArgs
    {
        public DateTime DateTime { get; set; }

        public DateTimeEventArgs(DateTime dateTime)
        {
            DateTime = dateTime;
        }
    }
}
