/*
 * Per-device sticky note storage: create, update and delete return a success flag, GetByDevice
 * finds a device's note, and the message channel is exposed.
 */
using System;
using VideoOS.Plugins.StickyNotes.SC.Application.Interfaces;
using VideoOS.Plugins.StickyNotes.SC.Domain.Interfaces;

namespace VideoOS.Plugins.StickyNotes.SC.Infrastructure.Interfaces
{
    internal interface IStickyNoteRepository
    {
        IStickyNotesMessageCommunicationManager MessageCommunicationManager { get; }

        bool Create(IStickyNote item);
        bool Update(IStickyNote item);
        bool Delete(IStickyNote item);
        IStickyNote GetByDevice(Guid deviceId);
    }
}
