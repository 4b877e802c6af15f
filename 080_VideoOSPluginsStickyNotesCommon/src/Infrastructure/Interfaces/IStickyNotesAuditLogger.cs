using System.Collections.Generic;
using System.Threading.Tasks;

namespace VideoOS.Plugins.StickyNotes.Common.Infrastructure.Interfaces
{
    /// <summary>
    /// Interface to audit logging.
    /// </summary>
    public interface IStickyNotesAuditLogger
    {
        /// <summary>
        /// Audit of sticky note created.
        /// </summary>
        Task StickyNoteCreatedAsync(string message, string importanceLevel, string deviceName);

        /// <summary>
        /// Audit of sticky note deleted.
        /// </summary>
        Task StickyNoteDeletedAsync(string message, string importanceLevel, string deviceName);

        /// <summary>
        /// Audit of sticky note updated.
        /// </summary>
        Task StickyNoteUpdatedAsync(string message, string importanceLevel, string deviceName);

        /// <summary>
        /// Audit of sticky note importance level created.
        /// </summary>
        Task StickyNoteImportanceLevelCreatedAsync(List<string> categories);

        /// <summary>
        /// Audit of sticky note importance level deleted.
        /// </summary>
        Task StickyNoteImportanceLevelDeletedAsync(List<string> categories);

        /// <summary>
        /// Audit of sticky note importance level updated.
        /// </summary>
        Task StickyNoteImportanceLevelUpdatedAsync(List<string> categories);

        /// <summary>
        /// Audit of sticky note importance level order changed.
        /// </summary>
        Task StickyNoteImportanceLevelOrderChangedAsync(List<string> oldOrder, List<string> newOrder);
    }
}
