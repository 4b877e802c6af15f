using System;
using System.Collections.Generic;
using System.Resources;
using System.Threading.Tasks;
using VideoOS.Plugins.Blurring.Common.Resources;
using VideoOS.Plugins.Common.AuditLog;

namespace VideoOS.Plugins.Blurring.Common.Infrastructure.Interfaces
{
    /// <summary>
    /// Defines the Blurring application's audit logging operations.
    /// </summary>
    public interface IBlurringAuditLogger
    {
        /// <summary>
        /// Writes audit log entry for the log messages CLIENT_BLURRING_CAMERAS_TIMER.
        /// </summary>
        Task TimerSettingModifiedAsync(int minutes);
    }
}

namespace VideoOS.Plugins.Blurring.Common.Infrastructure
{
    /// <summary>
    /// Provides an object for writing the Blurring plug-in's audit log messages.
    /// </summary>
    [CLSCompliant(false)]
    public sealed class BlurringAuditLogger : AuditLogger, Interfaces.IBlurringAuditLogger
    {
        /// <summary>
        /// The version of the Blurring plug-in's message catalog.
        /// </summary>
        public const string Version = "v1.0";
        /// <summary>
        /// These ids name the source and category in the message catalog, so they have to stay
        /// stable across releases.
        /// </summary>
        private const string MessageSourceTypeId = "BLURRING";
        private const string BlurringConfigurationCategoryId = "BLURRING_CONFIGURATION";

        /// <summary>
        /// Initializes a new instance of the <see cref="BlurringAuditLogger"/> class.
        /// </summary>
        /// <param name="loggerProvider">Required. Contains the objects to perform logging.</param>
        /// <exception cref="ArgumentNullException">Thrown if the logger provider is null.</exception>
        public BlurringAuditLogger(ILoggerProvider loggerProvider)
            : base(loggerProvider, new StringResourceReader(new ResourceManager(typeof(AuditLogStrings))))
        {
        }

        private static readonly Guid TimerSettingModifiedMessageId =
            new Guid("e8b535bc-3c95-4137-832d-3c53af870e29"); // CLIENT_BLURRING_CAMERAS_TIMER

        /// <summary>
        /// Writes audit log entry for the log messages CLIENT_BLURRING_CAMERAS_TIMER
        /// </summary>
        public Task TimerSettingModifiedAsync(int minutes)
        {
            // The "minutes" key has to match the placeholder in the message text that is looked up
            // from the resources.
            var parameters = new Dictionary<string, string> { { "minutes", minutes.ToString() } };

            // WriteAuditLogEntryAsync is started inside the lambda but not awaited, so the
            // returned task completes once the write has begun, not when it has finished.
            return Task.Run(() => { WriteAuditLogEntryAsync(TimerSettingModifiedMessageId, parameters); });
        }

        protected override IEnumerable<LogMessagesInfo> GetLogMessagesInfos()
        {
            // This catalog links each message id to its resource key under one category and source
            // type. A new audit message needs its id and resource key added here, or it has no
            // entry in the catalog.
            return new List<LogMessagesInfo>
            {
                new LogMessagesInfo(
                    BlurringConfigurationCategoryId, "AuditLogMessageConfigurationCategory",
                    MessageSourceTypeId, "AuditLogMessageSourceType",
                    Version,
                    new Dictionary<Guid, string>
                    {
                        { TimerSettingModifiedMessageId,  "AuditLogMessageTimerSettingModified"}
                    } )
            };
        }
    }
}
