/*
 * Contract for opening sticky note dialogs: one edits an existing note, the other is keyed only by
 * device id.
 */
using System;
using VideoOS.Plugins.StickyNotes.SC.Domain.Interfaces;
using VideoOS.Plugins.StickyNotes.SC.Presentation.Interfaces;

namespace VideoOS.Plugins.StickyNotes.SC.Infrastructure.Interfaces
{
    internal interface IStickyNoteDialogProvider
    {
        void ShowEditDialog(IStickyNote item);
        void ShowDialog(Guid deviceId);
    }
}
