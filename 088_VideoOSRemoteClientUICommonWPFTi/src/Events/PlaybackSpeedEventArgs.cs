/*
 * Carries a playback speed as a double to event handlers, with no range enforced here.
 */
using System;

namespace VideoOS.RemoteClient.UI.Common.WPF.Timeline.Events
{
    public class PlaybackSpeedEventArgs : EventArgs
    {
        public double PlaybackSpeed { get; set; }

        public PlaybackSpeedEventArgs(double playbackSpeed)
        {
            PlaybackSpeed = playbackSpeed;
        }
    }
}
