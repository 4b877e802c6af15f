/*
 * Carries a PlaybackState value to event handlers, and the property stays settable after the
 * constructor assigns it.
 */
using System;

namespace VideoOS.RemoteClient.UI.Common.WPF.Timeline.Events
{
    public class PlaybackStateEventArgs : EventArgs
    {
        public PlaybackState PlaybackState { get; set; }

        public PlaybackStateEventArgs(PlaybackState playbackState)
        {
            PlaybackState = playbackState;
        }
    }
}
