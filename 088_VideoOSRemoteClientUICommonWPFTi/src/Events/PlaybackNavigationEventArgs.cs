/*
 * Carries a requested playback navigation step to event handlers as a value of the nested enum.
 * Its members run from First, through sequence steps and single steps in each direction, to Last.
 */
using System;

namespace VideoOS.RemoteClient.UI.Common.WPF.Timeline.Events
{
    public class PlaybackNavigationEventArgs : EventArgs
    {
        public enum PlaybackNavigationType
        {
            First,
            PreviousSequence,
            Previous,
            Next,
            NextSequence,
            Last,
        }

        public PlaybackNavigationType PlaybackNavigation { get; set; }

        public PlaybackNavigationEventArgs(PlaybackNavigationType playbackNavigation)
        {
            PlaybackNavigation = playbackNavigation;
        }
    }
}
