/*
 * Carries the new and the previous active SelectionMarker to event handlers in one object. The
 * constructor takes the new marker first and checks neither argument for null.
 */
using System;

namespace VideoOS.RemoteClient.UI.Common.WPF.Timeline.Events
{
    public class SelectionActiveMarkerChangeEventArgs : EventArgs
    {
        public SelectionMarker NewSelectionMarker { get; set; }
        public SelectionMarker OldSelectionMarker { get; set; }

        public SelectionActiveMarkerChangeEventArgs(SelectionMarker newSelectionMarker, SelectionMarker oldSelectionMarker)
        {
            NewSelectionMarker = newSelectionMarker;
            OldSelectionMarker = oldSelectionMarker;
        }
    }
}
