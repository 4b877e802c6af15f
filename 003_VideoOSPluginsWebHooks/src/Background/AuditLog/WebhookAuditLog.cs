/*
 * Records webhook create, update and delete operations in the audit log through the AuditLogger
 * base. Each public method builds a one-entry parameter map holding the item's name and writes it
 * under a fixed message id. GetLogMessagesInfos registers one category, one source type, one
 * version and the three message ids, each paired with a string name. The ids written at run time
 * are the same ids registered there.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Threading.Tasks;
using VideoOS.Platform;
using VideoOS.Plugins.Common.AuditLog;
using VideoOS.Plugins.WebHooks.Localization.Resources;

namespace VideoOS.Plugins.WebHooks.Background.AuditLog
{
    internal sealed class WebhookAuditLog : AuditLogger, IWebhookAuditLog
    {
        private const string Version = "v1.0";
        private const string MessageSourceTypeId = "WEBHOOKS";
        /// <summary>
        /// Parameter key under which every entry written by this class carries the webhook item's
        /// name.
        /// </summary>
        private const string ValueToReport = "name";

        private const string WebhookOperationCategoryId = "WEBHOOKS_OPERATION";

        /// <summary>
        /// Each id links a write call below to its registration in GetLogMessagesInfos, so changing
        /// one here changes both sides.
        /// </summary>
        private static readonly Guid WebhookCreatedMessageId = new Guid("42e084be-fd60-426d-a3d1-24f46900713d");
        private static readonly Guid WebhookUpdatedMessageId = new Guid("1ad824da-8c09-46bc-bf35-d4923576e633");
        private static readonly Guid WebhookDeletedMessageId = new Guid("2f372098-63a4-40f8-b4b3-f0ec8772d734");

        /// <summary>
        /// Gives the base the logger provider plus a reader over the AuditLogStrings resources.
        /// </summary>
        public WebhookAuditLog(ILoggerProvider loggerProvider)
            : base(loggerProvider,
                  new StringResourceReader(new ResourceManager(typeof(AuditLogStrings)))
                  )
        {
        }

        public async Task CreatedAsync(Item item)
        {
            var entityParameters = GetAuditLogEntryParameters(item);
            await WriteAuditLogEntryAsync(WebhookCreatedMessageId, entityParameters);
        }

        public async Task DeletedAsync(Item item)
        {
            var entityParameters = GetAuditLogEntryParameters(item);
            await WriteAuditLogEntryAsync(WebhookDeletedMessageId, entityParameters);
        }

        public async Task UpdatedAsync(Item item)
        {
            var entityParameters = GetAuditLogEntryParameters(item);
            await WriteAuditLogEntryAsync(WebhookUpdatedMessageId, entityParameters);
        }

        /// <summary>
        /// A null item throws NullReferenceException here, before anything is written.
        /// </summary>
        private static Dictionary<string, string> GetAuditLogEntryParameters(Item item)
        {
            return new Dictionary<string, string>
            {
                {ValueToReport, item.Name}
            };
        }

        /// <summary>
        /// One LogMessagesInfo entry covers all three operations under the same category and source
        /// type.
        /// </summary>
        protected override IEnumerable<LogMessagesInfo> GetLogMessagesInfos()
        {
            return new List<LogMessagesInfo>()
            {
                new LogMessagesInfo(WebhookOperationCategoryId, "AuditLogMessageWebhookOperationCategory", MessageSourceTypeId, "AuditLogMessageSourceType", Version, new Dictionary<Guid, string>
                {
                    { WebhookCreatedMessageId, "AuditLogMessageWebhookCreatedMessage"},
                    { WebhookUpdatedMessageId, "AuditLogMessageWebhookUpdatedMessage"},
                    { WebhookDeletedMessageId, "AuditLogMessageWebhookDeletedMessage"}
                })
            };
        }
    }
}
