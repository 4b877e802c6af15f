/*
 * Carries an untyped marker tag object to event handlers, which must cast it themselves.
 */
using System;

namespace VideoOS.RemoteClient.UI.Common.WPF.Timeline.Events
{
    public class MarkerEventArgs : EventArgs
    {
        public object MarkerTag { get; set; }

        public MarkerEventArgs(object markerTag)
        {
            MarkerTag = markerTag;
        }

    }
}
