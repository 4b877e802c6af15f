using System;
using System.Collections.Generic;
using System.Resources;
using System.Threading.Tasks;
using VideoOS.Plugins.Common.AuditLog;
using VideoOS.Plugins.StickyNotes.Common.Infrastructure.Interfaces;
using VideoOS.Plugins.StickyNotes.Common.Resources;

namespace VideoOS.Plugins.StickyNotes.Common.Infrastructure
{
    /// <summary>
    /// A class that is used to write system log entries for the Sticky Notes plugin.
    /// </summary>
    public sealed class StickyNotesAuditLogger : AuditLogger, IStickyNotesAuditLogger
    {
        /// <summary>
        /// This version string is registered with every message in GetLogMessagesInfos.
        /// </summary>
        public const string Version = "v1.0";

        /// <summary>
        /// These ids and message Guids identify the entries in the audit log. Changing any of them
        /// separates new entries from entries already written.
        /// </summary>
        private const string MessageSourceTypeId = "STICKY_NOTES";
        private const string NoteOperationCategoryId = "STICKY_NOTE_OPERATION";
        private static readonly Guid NoteCreatedMessageId = new Guid("0c642a5d-956b-4d1c-af58-5bdf5faa4fd7");
        private static readonly Guid NoteUpdatedMessageId = new Guid("88b289cc-4393-4e06-8cac-f2c5815c837e");
        private static readonly Guid NoteDeletedMessageId = new Guid("578665d9-317c-4fcf-a17c-cddd146c9555");
        private static readonly Guid ImportanceLevelCreatedMessageId = new Guid("C2E7DB10-42A5-4E34-87D3-F03CA812B693");
        private static readonly Guid ImportanceLevelUpdatedMessageId = new Guid("C1B4BB3E-6D2E-4F01-9D43-6E7739ECD827");
        private static readonly Guid ImportanceLevelDeletedMessageId = new Guid("1F56A61A-0E9E-480C-BC2C-BFA0F0C109A9");
        private static readonly Guid ImportanceLevelOrderChangedMessageId = new Guid("FD8192E8-C130-4211-89ED-E2C9F269D0CD");

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="loggerProvider">A logger service provider.</param>
        public StickyNotesAuditLogger(ILoggerProvider loggerProvider)
            : base(
                loggerProvider,
                new StringResourceReader(new ResourceManager(typeof(AuditLogStrings))))
        {
        }

        /// <summary>
        /// Write an <see cref="AuditLogEntry"/> that indicates that a Sticky Note was created.
        /// </summary>
        /// <param name="message">The note message to include in the <see cref="AuditLogEntry"/>.</param>
        /// <param name="importanceLevel">The state to include in the <see cref="AuditLogEntry"/>.</param>
        /// <param name="deviceName">The assigned device of the note to include in the <see cref="AuditLogEntry"/>.</param>
        public Task StickyNoteCreatedAsync(string message, string importanceLevel, string deviceName)
        {
            // The parameters are built on the calling thread, so the strings are captured before
            // the background task starts.
            var parameters = GetAuditLogEntryParameters(message, importanceLevel, deviceName);
            // The write runs on the thread pool. The returned Task completes when the write
            // completes and carries any exception it throws.
            return Task.Run(() => WriteAuditLogEntryAsync(NoteCreatedMessageId, parameters));
        }

        /// <summary>
        /// Write an <see cref="AuditLogEntry"/> that indicates that a Sticky Note was deleted.
        /// </summary>
        /// <param name="message">The note message to include in the <see cref="AuditLogEntry"/>.</param>
        /// <param name="importanceLevel">The state to include in the <see cref="AuditLogEntry"/>.</param>
        /// <param name="deviceName">The assigned device of the note to include in the <see cref="AuditLogEntry"/>.</param>
        public Task StickyNoteDeletedAsync(string message, string importanceLevel, string deviceName)
        {
            var parameters = GetAuditLogEntryParameters(message, importanceLevel, deviceName);
            return Task.Run(() => WriteAuditLogEntryAsync(NoteDeletedMessageId, parameters));
        }

        /// <summary>
        /// Write an <see cref="AuditLogEntry"/> that indicates that a Sticky Note was updated.
        /// </summary>
        /// <param name="message">The note message to include in the <see cref="AuditLogEntry"/>.</param>
        /// <param name="importanceLevel">The state to include in the <see cref="AuditLogEntry"/>.</param>
        /// <param name="deviceName">The assigned device of the note to include in the <see cref="AuditLogEntry"/>.</param>
        public Task StickyNoteUpdatedAsync(string message, string importanceLevel, string deviceName)
        {
            var parameters = GetAuditLogEntryParameters(message, importanceLevel, deviceName);
            return Task.Run(() => WriteAuditLogEntryAsync(NoteUpdatedMessageId, parameters));
        }

        /// <summary>
        /// Write an <see cref="AuditLogEntry"/> that indicates that Sticky Note Category was created.
        /// </summary>
        /// <param name="categories">The list of categories to include in the <see cref="AuditLogEntry"/>.</param>
        public Task StickyNoteImportanceLevelCreatedAsync(List<string> categories)
        {
            var parameters = GetAuditLogEntryParameters(categories);
            return Task.Run(() => WriteAuditLogEntryAsync(ImportanceLevelCreatedMessageId, parameters));
        }

        /// <summary>
        /// Write an <see cref="AuditLogEntry"/> that indicates that Sticky Note Category was updated.
        /// </summary>
        /// <param name="categories">The list of categories to include in the <see cref="AuditLogEntry"/>.</param>
        public Task StickyNoteImportanceLevelUpdatedAsync(List<string> categories)
        {
            var parameters = GetAuditLogEntryParameters(categories);
            return Task.Run(() => WriteAuditLogEntryAsync(ImportanceLevelUpdatedMessageId, parameters));
        }

        /// <summary>
        /// Write an <see cref="AuditLogEntry"/> that indicates that Sticky Note Category was deleted.
        /// </summary>
        /// <param name="categories">The list of categories to include in the <see cref="AuditLogEntry"/>.</param>
        public Task StickyNoteImportanceLevelDeletedAsync(List<string> categories)
        {
            var parameters = GetAuditLogEntryParameters(categories);
            return Task.Run(() => WriteAuditLogEntryAsync(ImportanceLevelDeletedMessageId, parameters));
        }

        /// <summary>
        /// Write an <see cref="AuditLogEntry"/> that indicates that Sticky Note Category order was changed.
        /// </summary>
        /// <param name="oldOrder">The old order to include in the <see cref="AuditLogEntry"/>.</param>
        /// <param name="newOrder">The new order to include in the <see cref="AuditLogEntry"/>.</param>
        public Task StickyNoteImportanceLevelOrderChangedAsync(List<string> oldOrder, List<string> newOrder)
        {
            // Both orders are flattened to comma-separated text. For example, the list General,
            // Warning becomes "General, Warning".
            var parameters = GetAuditLogEntryParameters(oldOrder, newOrder);
            return Task.Run(() => WriteAuditLogEntryAsync(ImportanceLevelOrderChangedMessageId, parameters));
        }

        /// <summary>
        /// The dictionary keys name the placeholders that the localized audit message templates
        /// fill in.
        /// </summary>
        private static Dictionary<string, string> GetAuditLogEntryParameters(
            string message,
            string importanceLevel,
            string deviceName)
        {
            return new Dictionary<string, string>
            {
                { "message", message },
                { "importanceLevel", importanceLevel },
                { "deviceName", deviceName }
            };
        }

        private static Dictionary<string, string> GetAuditLogEntryParameters(List<string> categories)
        {
            // A null list makes string.Join throw, so callers must pass a list, which may be
            // empty. An empty list gives an empty string.
            return new Dictionary<string, string>
            {
                { "categories", string.Join(", ", categories) }
            };
        }

        private static Dictionary<string, string> GetAuditLogEntryParameters(List<string> oldOrder, List<string> newOrder)
        {
            return new Dictionary<string, string>
            {
                { "oldOrder", string.Join(", ", oldOrder) },
                { "newOrder", string.Join(", ", newOrder) }
            };
        }

        /// <summary>
        /// Each message Guid maps to the name of its resource string. Every Guid passed to
        /// WriteAuditLogEntryAsync needs an entry here.
        /// </summary>
        protected override IEnumerable<LogMessagesInfo> GetLogMessagesInfos()
        {
            return new List<LogMessagesInfo>
            {
                new LogMessagesInfo(
                    NoteOperationCategoryId,
                    nameof(AuditLogStrings.AuditLogMessageNoteOperationCategory),
                    MessageSourceTypeId,
                    nameof(AuditLogStrings.AuditLogMessageSourceType),
                    Version,
                    new Dictionary<Guid, string>
                    {
                        { NoteCreatedMessageId, nameof(AuditLogStrings.AuditLogMessageNoteCreatedMessage) },
                        { NoteUpdatedMessageId, nameof(AuditLogStrings.AuditLogMessageNoteUpdatedMessage) },
                        { NoteDeletedMessageId, nameof(AuditLogStrings.AuditLogMessageNoteDeletedMessage) },
                        { ImportanceLevelCreatedMessageId, nameof(AuditLogStrings.AuditLogMessageImportanceLevelCreatedMessage) },
                        { ImportanceLevelUpdatedMessageId, nameof(AuditLogStrings.AuditLogMessageImportanceLevelUpdatedMessage) },
                        { ImportanceLevelDeletedMessageId, nameof(AuditLogStrings.AuditLogMessageImportanceLevelDeletedMessage) },
                        { ImportanceLevelOrderChangedMessageId, nameof(AuditLogStrings.AuditLogMessageImportanceLevelOrderChangedMessage) }
                    })
            };
        }
    }
}
