/*
 * Contract for the channel that carries sticky note changes and deletions: the notify methods send
 * them, and the two events deliver them to listeners.
 */
using System;

namespace VideoOS.Plugins.StickyNotes.SC.Application.Interfaces
{
    public interface IStickyNotesMessageCommunicationManager
    {
        event EventHandler StickyNoteChanged;
        event EventHandler StickyNoteDeleted;
        bool IsConnected { get; }

        void NotifyStickyNoteChanged(Domain.Interfaces.IStickyNote item);
        void NotifyStickyNoteDeleted(Guid deviceId);
    }
}
