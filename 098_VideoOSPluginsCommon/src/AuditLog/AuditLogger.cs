/*
 * Writes audit entries to the Log Server through the writer an ILoggerProvider supplies, after
 * registering the categories, source types and messages that a derived class describes. A subclass
 * returns LogMessagesInfo records from GetLogMessagesInfos, and each record names one category,
 * one source type and a map from message ids to resource string names. On each write a semaphore
 * lets one caller at a time register, if that has not yet succeeded, and then send the line.
 * Registered texts come from IStringResourceReader in en-US plus each culture whose text differs
 * from the en-US text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using VideoOS.LogServer.Communication;
using VideoOS.LogServer.Communication.LogWriterServiceReference;
using VideoOS.LogServer.Communication.Writers;
using VideoOS.UI.Common.WPF.Annotations;

namespace VideoOS.Plugins.Common.AuditLog
{
    public abstract class AuditLogger : IAuditLogger
    {
        /// <summary>
        /// One permit, so registration and writes from concurrent callers run one at a time and
        /// _messagesRegistered is read and set under it.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(initialCount: 1);
        private readonly IStringResourceReader _resourceReader;

        /// <summary>
        /// Set only after all three register calls succeed; a CommunicationServiceException leaves
        /// it false, so the next write tries to register again.
        /// </summary>
        private bool _messagesRegistered = false;
        private readonly ILoggerProvider _loggerProvider;
        /// <summary>
        /// Built from GetLogMessagesInfos on the first use of Value, which happens inside the first
        /// write and not in the constructor, where the derived constructor body would not yet have
        /// run.
        /// </summary>
        private readonly Lazy<IEnumerable<LogMessagesInfo>> _auditMessagesInfos;

        protected AuditLogger([NotNull] ILoggerProvider loggerProvider, [NotNull] IStringResourceReader resourceReader)
        {
            _resourceReader = resourceReader;
            _loggerProvider = loggerProvider;
            _auditMessagesInfos = new Lazy<IEnumerable<LogMessagesInfo>>(() => GetLogMessagesInfos());
        }

        /// <summary>
        /// Supplies the categories, source types and message ids this logger can write; it is
        /// called once, through the lazy field.
        /// </summary>
        protected abstract IEnumerable<LogMessagesInfo> GetLogMessagesInfos();

        public async Task WriteAuditLogEntryAsync(Guid messageId, IDictionary<string, string> parameters)
        {
            // Without a writer the entry is dropped with a debug note, written only when Logger is
            // set, and nothing waits on the semaphore.
            if (_loggerProvider.LogWritter == null)
            {
                _loggerProvider.Logger?.LogDebug($"Cannot add audit log entry for message {messageId} because Log Server is not registered.");
                return;
            }
            
            await _semaphore.WaitAsync();
            try
            {
                // Returns at once after the first successful registration.
                await RegisterMessagesAsync(_loggerProvider.LogWritter);

                // The first info whose map holds messageId, or null when none does; its SourceId
                // tags the line.
                LogMessagesInfo info = GetLogMessageInfo(messageId);
                // Stamped with the current UTC time at INFO level, with PermissionType.NONE and
                // empty strings for the remaining text fields.
                await _loggerProvider.LogWritter.WriteLoglineAsync(messageId, parameters, DateTime.UtcNow, 
                    info.SourceId, string.Empty, string.Empty, string.Empty,
                     string.Empty, string.Empty, LogLevel.INFO, PermissionType.NONE);
            }
            finally
            {
                // Released in finally, so an exception from registration or from the write does
                // not block later callers.
                _semaphore.Release();
            }
        }

        /// <summary>
        /// One category and one source type with the messages in them; LogMessageStringNames maps
        /// each message id to the resource name of its text.
        /// </summary>
        protected class LogMessagesInfo
        {
            public readonly string SourceId;
            public readonly string SourceStringName;
            public readonly string CategoryId;
            public readonly string CategoryStringname;
            public readonly string Version;
            public readonly Dictionary<Guid,string> LogMessageStringNames;

            public LogMessagesInfo(string categoryId, string categoryStringname, string sourceId, 
                String sourceStringName, String version, Dictionary<Guid,string> logMessageStringNames)
            {
                CategoryId = categoryId;
                CategoryStringname = categoryStringname;
                SourceId = sourceId;
                SourceStringName = sourceStringName;
                Version = version;
                LogMessageStringNames = logMessageStringNames;
            }
        }
        
        /// <summary>
        /// Builds a language code to text map for one resource name. Example: if en-US gives
        /// "Exported", fr-FR gives a French text and de-DE gives "Exported" again, the map holds
        /// only en-US and fr-FR.
        /// </summary>
        protected IDictionary<string, string> GetStringInAllLanguages(string name)
        {
            var stringTable = new Dictionary<string, string>
            {
                ["en-US"] = _resourceReader.GetString(name, System.Globalization.CultureInfo.GetCultureInfo("en-US"))
            };

            // Walks every specific culture; neutral cultures and the invariant culture, whose name
            // is empty, are skipped.
            foreach (var cultureInfo in System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.AllCultures)
                .Where(c=>!c.IsNeutralCulture && !string.IsNullOrEmpty(c.Name)))
            {
                var localizedString = _resourceReader.GetString(name, cultureInfo);
                // Empty results and texts equal to the en-US text are left out, so a culture that
                // resolves to the English text adds no entry, and the en-US entry is never
                // overwritten here.
                if (!string.IsNullOrEmpty(localizedString) && localizedString != stringTable["en-US"])
                {
                    stringTable[cultureInfo.Name] = localizedString;
                }
            }
            return stringTable;
        }

        private async Task RegisterMessagesAsync(ILogWriter logWriter)
        {
            if (_messagesRegistered)
            {
                return;
            }

            try
            {
                // Categories and source types go first, so the ids the messages carry are
                // registered before the messages themselves.
                await logWriter.RegisterCategoriesAsync(GetLogMessageCategories());
                await logWriter.RegisterSourceTypesAsync(GetLogMessageSourceTypes());
                await logWriter.RegisterLogMessagesAsync(GetLogMessages());
                _messagesRegistered = true;
            }
            catch (CommunicationServiceException e)
            {
                // Only this exception type is caught; any other propagates out of the write.
                _loggerProvider.Logger?.LogError($"Error registering Log Server messages: {e}");
            }
        }

        /// <summary>
        /// Builds one audit-type message definition whose texts are the per-language map for
        /// stringName.
        /// </summary>
        private LogMessage GetLogMessage(Guid messageId, string stringName, string categoryId, string sourceTypeId)
        {
            return new LogMessage
            {
                Id = messageId,
                LogType = global::VideoOS.LogServer.Communication.LogWriterServiceReference.LogType.AuditLog,
                Category = categoryId,
                SourceType = sourceTypeId,
                MessageTexts = GetStringInAllLanguages(stringName)
                    .Select(t => new LogMessageText
                    {
                        LanguageCode = t.Key,
                        MessageText = t.Value
                    }).ToArray()
            };
        }
        
        /// <summary>
        /// Flattens the infos into one message per entry in each LogMessageStringNames map.
        /// </summary>
        private IEnumerable<LogMessage> GetLogMessages()
        {
            var result = new List<LogMessage>();

            foreach (var logMessagesInfo in _auditMessagesInfos.Value)
            {
                foreach (var logMessage in logMessagesInfo.LogMessageStringNames)
                {
                    LogMessage newLogMessageInfo = GetLogMessage(logMessage.Key, logMessage.Value, logMessagesInfo.CategoryId,
                        logMessagesInfo.SourceId);
                    result.Add(newLogMessageInfo);
                }
            }

            return result;
        }

        private LogMessageSourceType GetLogMessageSourceType(string sourceId, string stringName)
        {
            return new LogMessageSourceType
            {
                Id = sourceId,
                LogMessageSourceTypeTexts = GetStringInAllLanguages(stringName).Select(t => new LogMessageSourceTypeText
                {
                    LanguageCode = t.Key,
                    Text = t.Value
                }).ToArray()
            };
        }
        
        
        /// <summary>
        /// One source type per info, so infos that share a SourceId give repeated entries.
        /// </summary>
        private IEnumerable<LogMessageSourceType> GetLogMessageSourceTypes()
        {
            var result = new List<LogMessageSourceType>();

            foreach (var logMessagesInfo in _auditMessagesInfos.Value)
            {
                LogMessageSourceType sourceType = GetLogMessageSourceType(logMessagesInfo.SourceId, logMessagesInfo.SourceStringName);
                result.Add(sourceType);
            }

            return result;
        }

        private LogMessageCategory GetLogMessageCategory(string categoryId, string stringName)
        {
            return new LogMessageCategory()
            {
                Id = categoryId,
                LogMessageCategoryTexts = GetStringInAllLanguages(stringName).Select(t => new LogMessageCategoryText
                {
                    LanguageCode = t.Key,
                    Text = t.Value
                }).ToArray()
            };
            
        }

        /// <summary>
        /// One category per info, in the order GetLogMessagesInfos returned them, so a shared
        /// CategoryId is listed once per info.
        /// </summary>
        private IEnumerable<LogMessageCategory> GetLogMessageCategories()
        {
            var result = new List<LogMessageCategory>();

            foreach (var logMessagesInfo in _auditMessagesInfos.Value)
            {
                LogMessageCategory logMessageCategory=GetLogMessageCategory(logMessagesInfo.CategoryId, logMessagesInfo.CategoryStringname);

                result.Add(logMessageCategory);
            }

            return result;
        }

        private  LogMessagesInfo GetLogMessageInfo(Guid messageId)
        {
            return _auditMessagesInfos.Value.FirstOrDefault(x => x.LogMessageStringNames.ContainsKey(messageId));
        }
    }
}
