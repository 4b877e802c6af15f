/*
 * Contract for one image viewer that shows a device's sticky note: it exposes its device, sets or
 * removes the note, and raises ViewClosed when the view closes.
 */
using System;
using VideoOS.Plugins.StickyNotes.SC.Domain.Interfaces;

namespace VideoOS.Plugins.StickyNotes.SC.Application.Interfaces
{
    internal interface IStickyNoteImageViewer
    {
        bool HasStickyNote { get; }
        Guid DeviceId { get; }
        string DeviceName { get; }

        void SetStickyNote(IStickyNote item);
        void RemoveStickyNote();
        event EventHandler ViewClosed;
    }
}
