namespace VideoOS.RemoteClient.UI.Common.WPF.Timeline
{
    /// <summary>How the timeline plays.</summary>
    public enum PlaybackState
    {
        Stopped,
        PlayingForward,
        PlayingReverse
    }

    /// <summary>The end of a time selection that a marker stands for.</summary>
    public enum SelectionMarker
    {
        None,
        Start,
        End
    }
}
