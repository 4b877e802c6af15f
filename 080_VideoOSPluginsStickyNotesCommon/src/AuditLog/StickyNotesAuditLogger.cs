using VideoOS.Plugins.Common.AuditLog;
using VideoOS.Plugins.StickyNotes.Common.Resources;
using System;
using System.Collections.Generic;
using System.Resources;
using System.Threading.Tasks;

namespace VideoOS.Plugins.StickyNotes.Common.AuditLog
{
    /// <summary>
    /// Writes note and importance-level changes to the system audit log, with message texts taken
    /// from AuditLogStrings.
    /// </summary>
    public sealed class StickyNotesAuditLogger : AuditLogger, IStickyNotesAuditLogger
    {
        /// <summary>
        /// Sent with the message definitions; the audit log may use it to tell definition sets
        /// apart.
        /// </summary>
        public const string Version = "v1.0";

        //Message source information
        private const string MessageSourceTypeId = "STICKY_NOTES";

        //Message category for the notes operation included in the audit log.
        private const string NoteOperationCategoryId = "STICKY_NOTE_OPERATION";

        //Audit log event IDs
        private static readonly Guid NoteCreatedMessageId = new Guid("0c642a5d-956b-4d1c-af58-5bdf5faa4fd7");
        /// <summary>
        /// Message ids must stay fixed, since existing audit entries refer to them.
        /// </summary>
        private static readonly Guid NoteUpdatedMessageId = new Guid("88b289cc-4393-4e06-8cac-f2c5815c837e");
        private static readonly Guid NoteDeletedMessageId = new Guid("578665d9-317c-4fcf-a17c-cddd146c9555");
        private static readonly Guid ImportanceLevelCreatedMessageId = new Guid("C2E7DB10-42A5-4E34-87D3-F03CA812B693");
        private static readonly Guid ImportanceLevelUpdatedMessageId = new Guid("C1B4BB3E-6D2E-4F01-9D43-6E7739ECD827");
        private static readonly Guid ImportanceLevelDeletedMessageId = new Guid("1F56A61A-0E9E-480C-BC2C-BFA0F0C109A9");
        private static readonly Guid ImportanceLevelOrderChangedMessageId = new Guid("FD8192E8-C130-4211-89ED-E2C9F269D0CD");

        /// <summary>
        /// StickyNotesAuditLogger constructor
        /// </summary>
        /// <param name="loggerProvider">Login info for the StickyNotesAuditLogger (username, password, domain server)</param>
        public StickyNotesAuditLogger(ILoggerProvider loggerProvider) : base(loggerProvider, new StringResourceReader(new ResourceManager(typeof(AuditLogStrings))))
        {
        }

        /// <summary>
        /// Writes a notes creation entry in the audit log
        /// </summary>
        /// <param name="message">Message of the note created</param>
        public Task StickyNoteCreatedAsync(string message, Guid importanceLevelId, Guid deviceId)
        {
            // Parameters are built before the task starts, so later changes to the caller's
            // arguments do not change the entry.
            var auditLogEntryParameters = GetAuditLogEntryParameters(message, importanceLevelId, deviceId);

            // The returned task ends once WriteAuditLogEntryAsync has been called, not when the
            // write itself completes, and its result and errors are not observed here.
            return Task.Run(() =>
            {
                WriteAuditLogEntryAsync(NoteCreatedMessageId, auditLogEntryParameters);
            });
        }

        /// <summary>
        /// Writes note deletion entry in the audit log.
        /// </summary>
        /// <param name="message">Message of the note deleted.</param>
        public Task StickyNoteDeletedAsync(string message, Guid importanceLevelId, Guid deviceId)
        {
            var auditLogEntryParameters = GetAuditLogEntryParameters(message, importanceLevelId, deviceId);

            return Task.Run(() =>
            {
                WriteAuditLogEntryAsync(NoteDeletedMessageId, auditLogEntryParameters);
            });
        }

        /// <summary>
        /// Writes note update entry in the audit log.
        /// </summary>
        /// <param name="message">Message of the note updated.</param>
        public Task StickyNoteUpdatedAsync(string message, Guid importanceLevelId, Guid deviceId)
        {
            var auditLogEntryParameters = GetAuditLogEntryParameters(message, importanceLevelId, deviceId);

            return Task.Run(() =>
            {
                WriteAuditLogEntryAsync(NoteUpdatedMessageId, auditLogEntryParameters);
            });
        }

        /// <summary>
        /// Writes importance level creation entry in the audit log.
        /// </summary>
        /// <param name="categories">Importance level created.</param>
        public Task StickyNoteImportanceLevelCreatedAsync(List<string> categories)
        {
            // A null list makes string.Join throw here, before any task starts.
            var auditLogEntryParameters = GetAuditLogEntryParameters(categories);

            return Task.Run(() =>
            {
                WriteAuditLogEntryAsync(ImportanceLevelCreatedMessageId, auditLogEntryParameters);
            });
        }

        /// <summary>
        /// Writes importance level update entry in the audit log.
        /// </summary>
        /// <param name="categories">Importance level updated.</param>
        public Task StickyNoteImportanceLevelUpdatedAsync(List<string> categories)
        {
            var auditLogEntryParameters = GetAuditLogEntryParameters(categories);

            return Task.Run(() =>
            {
                WriteAuditLogEntryAsync(ImportanceLevelUpdatedMessageId, auditLogEntryParameters);
            });
        }

        /// <summary>
        /// Writes importance level deletion entry in the audit log.
        /// </summary>
        /// <param name="categories">Importance level deleted.</param>
        public Task StickyNoteImportanceLevelDeletedAsync(List<string> categories)
        {
            var auditLogEntryParameters = GetAuditLogEntryParameters(categories);

            return Task.Run(() =>
            {
                WriteAuditLogEntryAsync(ImportanceLevelDeletedMessageId, auditLogEntryParameters);
            });
        }

        /// <summary>
        /// Writes importance level changed order entry in the audit log.
        /// </summary>
        /// <param name="oldOrder">Old importance level order.</param>
        /// <param name="newOrder">New importance level order.</param>
        public Task StickyNoteImportanceLevelOrderChangedAsync(List<string> oldOrder, List<string> newOrder)
        {
            // Both orders are joined with ", ", for example old "General, Warning" and new
            // "Warning, General".
            var auditLogEntryParameters = GetAuditLogEntryParameters(oldOrder, newOrder);

            return Task.Run(() =>
            {
                WriteAuditLogEntryAsync(ImportanceLevelOrderChangedMessageId, auditLogEntryParameters);
            });
        }
        
        //Set of parameters used by the audit log to display a log entry for note event.
        private static Dictionary<string, string> GetAuditLogEntryParameters(string message, Guid importanceLevelId,
            Guid deviceId)
        {
            // Keys must match the placeholders in the message resources, and ids are stored in
            // their standard text form.
            return new Dictionary<string, string>
            {
                { "message", message },
                { "importanceId", importanceLevelId.ToString() },
                { "deviceId", deviceId.ToString() },
            };
        }

        //Set of parameters used by the audit log to display a log entry for importance level event.
        private static Dictionary<string, string> GetAuditLogEntryParameters(List<string> categories)
        {
            return new Dictionary<string, string>
            {
                { "categories", string.Join(", ", categories) },
            };
        }

        //Set of parameters used by the audit log to display a log entry for importance level order event.
        private static Dictionary<string, string> GetAuditLogEntryParameters(List<string> oldOrder, List<string> newOrder)
        {
            return new Dictionary<string, string>
            {
                { "oldOrder", string.Join(", ", oldOrder) },
                { "newOrder", string.Join(", ", newOrder) },
            };
        }

        //Gets the message identifiers, resource identifiers, and message category Guid for each message type being logged.
        protected override IEnumerable<LogMessagesInfo> GetLogMessagesInfos()
        {
            // Every message id used above must appear here with its resource name, or its entries
            // have no text.
            return new List<LogMessagesInfo>
            {
                // Add a category that contains messages related to the plugin operation
                new LogMessagesInfo(NoteOperationCategoryId, "AuditLogMessageNoteOperationCategory",
                    MessageSourceTypeId, "AuditLogMessageSourceType", Version,
                    new Dictionary<Guid, string>
                    {
                        { NoteCreatedMessageId, "AuditLogMessageNoteCreatedMessage" },
                        { NoteUpdatedMessageId, "AuditLogMessageNoteUpdatedMessage" },
                        { NoteDeletedMessageId, "AuditLogMessageNoteDeletedMessage" },
                        { ImportanceLevelCreatedMessageId, "AuditLogMessageImportanceLevelCreatedMessage" },
                        { ImportanceLevelUpdatedMessageId, "AuditLogMessageImportanceLevelUpdatedMessage" },
                        { ImportanceLevelDeletedMessageId, "AuditLogMessageImportanceLevelDeletedMessage" },
                        { ImportanceLevelOrderChangedMessageId, "AuditLogMessageImportanceLevelOrderChangedMessage" },
                    }
                )
            };
        }
    }
}
