/*
 * Contract for a device's sticky note: message, importance level id, last update time, an Edit
 * method and a StickyNoteUpdated event.
 */
using System;
using VideoOS.Plugins.StickyNotes.Common.Domain;

namespace VideoOS.Plugins.StickyNotes.SC.Domain.Interfaces
{
    public interface IStickyNote
    {
        string Message { get; }
        Guid DeviceId { get; }
        Guid ImportanceLevelId { get; }
        DateTime LastUpdated { get; }
        event EventHandler StickyNoteUpdated;

        void Edit(string message, Guid importanceLevelId);
    }
}
