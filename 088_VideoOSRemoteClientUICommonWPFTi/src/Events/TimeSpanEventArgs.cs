/*
 * Carries a single TimeSpan to event handlers, and the value can be reassigned after construction.
 */
using System;

namespace VideoOS.RemoteClient.UI.Common.WPF.Timeline.Events
{
    public class TimeSpanEventArgs : EventArgs
    {
        public TimeSpan TimeSpan { get; set; }

        public TimeSpanEventArgs(TimeSpan timeSpan)
        {
            TimeSpan = timeSpan;
        }

    }
}
