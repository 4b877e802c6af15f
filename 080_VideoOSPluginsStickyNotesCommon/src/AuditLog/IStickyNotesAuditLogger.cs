/*
 * Declares the asynchronous audit calls for sticky notes: three take a note's message, importance
 * level id and device id, and four take lists of importance level names.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace VideoOS.Plugins.StickyNotes.Common.AuditLog
{
    public interface IStickyNotesAuditLogger
    {
        Task StickyNoteCreatedAsync(string message, Guid importanceLevelId, Guid deviceId);
        Task StickyNoteDeletedAsync(string message, Guid importanceLevelId, Guid deviceId);
        Task StickyNoteUpdatedAsync(string message, Guid importanceLevelId, Guid deviceId);
        Task StickyNoteImportanceLevelCreatedAsync(List<string> categories);
        Task StickyNoteImportanceLevelDeletedAsync(List<string> categories);
        Task StickyNoteImportanceLevelUpdatedAsync(List<string> categories);
        /// <summary>
        /// StickyNotesAuditLogger joins each list with ", ", so both whole orders appear in one
        /// entry.
        /// </summary>
        Task StickyNoteImportanceLevelOrderChangedAsync(List<string> oldOrder, List<string> newOrder);
    }
}
