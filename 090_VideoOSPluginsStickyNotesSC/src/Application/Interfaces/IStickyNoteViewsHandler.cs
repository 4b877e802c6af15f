/*
 * Contract for giving a sticky note to, or taking it from, every tracked view of a given device.
 */
using System;
using VideoOS.Plugins.StickyNotes.SC.Domain.Interfaces;

namespace VideoOS.Plugins.StickyNotes.SC.Application.Interfaces
{
    internal interface IStickyNoteViewsHandler
    {
        void SetStickyNote(IStickyNote stickyNote);
        void RemoveStickyNote(Guid deviceId);
    }
}
