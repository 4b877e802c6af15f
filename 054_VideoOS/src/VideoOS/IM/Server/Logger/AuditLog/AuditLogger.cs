/*
 * Writes audit entries through an ILogWriter, registering their definitions first. Callers
 * construct it, call one Initialize overload, then call WriteAuditLogEntryAsync. The first write
 * registers one category, one source type and thirteen message definitions with localized texts.
 * The _messagesRegistered flag makes later writes skip registration. Until Initialize has run,
 * each write is dropped and only a debug line is logged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

using VideoOS.Diagnostics.Logging;
using VideoOS.LogServer.Communication;
using VideoOS.LogServer.Communication.LogWriterServiceReference;
using VideoOS.LogServer.Communication.Writers;
using VideoOS.Utilities.Validation;

namespace VideoOS.IM.Server.Logger.AuditLog
{
    /// <summary>
    /// Used to log audit log messages.
    /// </summary>
    /// <seealso cref="IAuditLogger" />
    public sealed class AuditLogger : IAuditLogger
    {
        /// <summary>
        /// The registered category and every message's Category use this same id, so they must stay
        /// equal.
        /// </summary>
        private const string AuditLogMessageCategoryId = "Incidents";
        /// <summary>
        /// This culture's text is always stored. It is also the baseline that other cultures' texts
        /// are compared against.
        /// </summary>
        private const string EnglishCultureName = "en-US";

        private readonly ILog _logger;
        private readonly IStringResourceReader _resourceReader;
        /// <summary>
        /// This stays null until one of the Initialize overloads runs. WriteAuditLogEntryAsync
        /// treats null as "not initialized".
        /// </summary>
        private ILogWriter _logWriter;
        /// <summary>
        /// This becomes true only after all three registration calls complete without throwing.
        /// </summary>
        private bool _messagesRegistered;

        /// <summary>
        /// Initializes a new instance of the <see cref="AuditLogger"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        public AuditLogger(ILog logger)
          : this(logger, new StringResourceReader())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AuditLogger"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="resourceReader">The resource reader.</param>
        public AuditLogger([NotNull] ILog logger, [NotNull] IStringResourceReader resourceReader)
        {
            // Both dependencies are required and are checked before any field is set.
            logger.NullCheck();
            resourceReader.NullCheck();

            _logger = logger;
            _resourceReader = resourceReader;
        }

        /// <summary>
        /// Initializes the specified log server URI.
        /// </summary>
        /// <param name="logServerUri">The log server URI.</param>
        public void Initialize([NotNull] Uri logServerUri)
        {
            logServerUri.NullCheck();

            // The writer is built from the URI using this instance's ILog. Setup then continues in
            // the writer overload.
            Initialize(LogWriterFactory.Create(_logger, logServerUri));
        }

        /// <summary>
        /// Initializes the specified log writer.
        /// </summary>
        /// <param name="logWriter">The log writer.</param>
        public void Initialize([NotNull] ILogWriter logWriter)
        {
            logWriter.NullCheck();

            // This replaces any writer set earlier, so Initialize can be called more than once.
            _logWriter = logWriter;
        }

        /// <summary>
        /// Writes the audit log entry.
        /// </summary>
        /// <param name="messageId">The message identifier.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="source">The source.</param>
        /// <param name="user">The user.</param>
        /// <param name="userLocation">The user location.</param>
        public async Task WriteAuditLogEntryAsync(Guid messageId, IDictionary<string, string> parameters, string source, string user, string userLocation)
        {
            // A write before Initialize throws nothing. The entry is lost and only its message id
            // is logged at debug level.
            if (_logWriter is null)
            {
                _logger.LogDebug(string.Format("Cannot add audit log entry for message {0} because Log Server is not registered.", messageId));
                return;
            }

            // This runs on every write, but returns at once after the first successful
            // registration.
            await RegisterMessagesAsync(_logWriter);

            // The timestamp is taken in UTC when the entry is written. The entry is written even
            // if registration just failed and was only logged.
            await _logWriter.WriteLoglineAsync(messageId, parameters, DateTime.UtcNow, source, user, userLocation, string.Empty, string.Empty, string.Empty, LogLevel.Information, PermissionType.None);
        }

        private async Task RegisterMessagesAsync(ILogWriter logWriter)
        {
            if (_messagesRegistered)
            {
                return;
            }

            // Messages refer to the category id and source type id by value, and these calls
            // register those two before the messages.
            try
            {
                await logWriter.RegisterCategoriesAsync(GetCategories());
                await logWriter.RegisterSourceTypesAsync(GetSourceTypes());
                await logWriter.RegisterLogMessagesAsync(GetLogMessages());

                // If any call throws, this line is skipped and the flag stays false. The next
                // write then retries all three registrations.
                _messagesRegistered = true;
            }
            catch (CommunicationServiceException e)
            {
                // Only CommunicationServiceException is caught here. Any other exception reaches
                // the caller of WriteAuditLogEntryAsync, and the log line is not written.
                _logger.LogError($"Error registering Log Server messages: {e}" );
            }
        }

        private IEnumerable<LogMessageCategory> GetCategories()
        {
            return new[]
            {
                new LogMessageCategory
                {
                    Id = AuditLogMessageCategoryId,
                    LogMessageCategoryTexts = GetStringInAllLanguages("AuditLogMessageCategory").Select(t => new LogMessageCategoryText {LanguageCode = t.Key, Text = t.Value}).ToArray()
                }
            };
        }

        private IEnumerable<LogMessageSourceType> GetSourceTypes()
        {
            return new[]
            {
                new LogMessageSourceType
                {
                    // The source type id is the enum name as text. GetLogMessage uses the same
                    // expression for SourceType, so the two match.
                    Id = LogType.Audit.ToString(),
                    LogMessageSourceTypeTexts = GetStringInAllLanguages("AuditLogMessageSourceType").Select(t => new LogMessageSourceTypeText {LanguageCode = t.Key, Text = t.Value}).ToArray()
                }
            };
        }

        private IEnumerable<LogMessage> GetLogMessages()
        {
            // There is one entry per id in AuditLogMessageIds. The second argument is the resource
            // key suffix.
            return new[]
            {
                GetLogMessage(AuditLogMessageIds.IncidentCreated, "IncidentCreated"),
                GetLogMessage(AuditLogMessageIds.IncidentDeleted, "IncidentDeleted"),
                GetLogMessage(AuditLogMessageIds.IncidentCategoriesModified, "IncidentCategoriesModified"),
                GetLogMessage(AuditLogMessageIds.TypeCreated, "TypeCreated"),
                GetLogMessage(AuditLogMessageIds.TypeModified, "TypeModified"),
                GetLogMessage(AuditLogMessageIds.TypeDeleted, "TypeDeleted"),
                GetLogMessage(AuditLogMessageIds.StatusCreated, "StatusCreated"),
                GetLogMessage(AuditLogMessageIds.StatusModified, "StatusModified"),
                GetLogMessage(AuditLogMessageIds.StatusDeleted, "StatusDeleted"),
                GetLogMessage(AuditLogMessageIds.CategoryCreated, "CategoryCreated"),
                GetLogMessage(AuditLogMessageIds.CategoryModified, "CategoryModified"),
                GetLogMessage(AuditLogMessageIds.CategoryDeleted, "CategoryDeleted"),
                GetLogMessage(AuditLogMessageIds.ReportPrinted, "ReportPrinted"),
            };
        }

        /// <summary>
        /// For example, "IncidentCreated" reads the resource key "AuditLogMessageIncidentCreated"
        /// in every language.
        /// </summary>
        private LogMessage GetLogMessage(Guid messageId, string stringName)
        {
            return new LogMessage
            {
                Id = messageId,
                LogType = LogType.Audit,
                Category = AuditLogMessageCategoryId,
                SourceType = LogType.Audit.ToString(),
                MessageTexts = GetStringInAllLanguages($"AuditLogMessage{stringName}")
                    .Select(t => new LogMessageText {LanguageCode = t.Key, MessageText = t.Value}).ToArray()
            };
        }

        /// <summary>
        /// This returns language code to text, for use as LanguageCode values. The en-US entry is
        /// always present, even when the resource lookup returns null.
        /// </summary>
        private IDictionary<string, string> GetStringInAllLanguages(string name)
        {
            Dictionary<string, string> entries = new Dictionary<string, string>
            {
                [EnglishCultureName] = _resourceReader.GetString(name, CultureInfo.GetCultureInfo(EnglishCultureName))
            };

            // Try to get translated string for each specific culture known to the system.
            foreach (var culture in CultureInfo.GetCultures(CultureTypes.AllCultures).Where(c => !c.IsNeutralCulture && !string.IsNullOrEmpty(c.Name)))
            {
                // ResourceManager falls back through parent cultures to neutral resources. A
                // culture with no translation of its own therefore usually gets the fallback text
                // back.
                var s = _resourceReader.GetString(name, culture);
                // Empty results, and results equal to the English text, are skipped. For example,
                // a culture that falls back to English adds nothing, while de-DE with its own
                // German text is added under "de-DE".
                if (!string.IsNullOrEmpty(s) && s != entries[EnglishCultureName])
                {
                    entries[culture.Name] = s;
                }
            }

            return entries;
        }
    }
}
