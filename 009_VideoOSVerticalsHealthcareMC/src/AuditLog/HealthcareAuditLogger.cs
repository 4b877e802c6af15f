/*
 * Records audit log entries when devices are added to or removed from the healthcare
 * configuration. The constructor gives the base logger a string reader over the AuditLogStrings
 * resources. GetLogMessagesInfos registers one category and source type, with two message ids
 * mapped to resource keys. DevicesModifiedAsync writes entries under those same ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Threading.Tasks;
using VideoOS.Plugins.Common.AuditLog;
using VideoOS.Verticals.Healthcare.MC.Resources;

namespace VideoOS.Verticals.Healthcare.MC.AuditLog
{
    public sealed class HealthcareAuditLogger : AuditLogger, IHealthcareAuditLogger
    {
        private const string Version = "v1.0";

        private const string MessageSourceTypeId = "HEALTHCARE";

        private const string HealthcareConfigurationCategoryId = "HEALTHCARE_CONFIGURATION";

        /// <summary>
        /// These ids must match the keys registered in GetLogMessagesInfos so that each written
        /// entry resolves to its resource text.
        /// </summary>
        private static readonly Guid DevicesAddedMessageId = new Guid("ad60c8cc-9a05-47bc-9f9a-0a366eb3818c");
        private static readonly Guid DevicesRemovedMessageId = new Guid("2b03b880-e8e9-49ed-af0a-16a6d33ef183");

        public HealthcareAuditLogger(ILoggerProvider loggerProvider) : base(loggerProvider, new StringResourceReader(new ResourceManager(typeof(AuditLogStrings))))
        {

        }

        public Task DevicesModifiedAsync(List<Guid> addedDevices, List<Guid> removedDevices)
        {
            // Both joined lists go into every entry, so an "added" entry also carries the removed
            // ids. An empty list joins to an empty string.
            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                { "addedDevices", string.Join(", ", addedDevices) },
                { "removedDevices", string.Join(", ", removedDevices) },
            };

            // The writes run on a thread-pool task, so the caller is not blocked by the logging.
            return Task.Run(() =>
            {

                // An entry is written only for a non-empty list. For example, adding two cameras
                // and removing none writes one "added" entry.
                if (addedDevices.Any())
                {
                    WriteAuditLogEntryAsync(DevicesAddedMessageId, parameters);
                }

                if (removedDevices.Any())
                {
                    WriteAuditLogEntryAsync(DevicesRemovedMessageId, parameters);

                }

            });
        }
        protected override IEnumerable<LogMessagesInfo> GetLogMessagesInfos()
        {
            return new List<LogMessagesInfo>
            {
                new LogMessagesInfo(
                HealthcareConfigurationCategoryId,
                "AuditLogMessageConfigurationCategory",
                MessageSourceTypeId,
                "AuditLogMessageSourceType",
                Version,
                 new Dictionary<Guid, string>{
                 {DevicesAddedMessageId,"AuditLogMessageDevicesAdded"},                        
                 {DevicesRemovedMessageId,"AuditLogMessageDevicesRemoved"}
                 })
            };
        }
    }

    internal interface IHealthcareAuditLogger
    {
        Task DevicesModifiedAsync(List<Guid> addedDevices, List<Guid> removedDevices);
    }
}
