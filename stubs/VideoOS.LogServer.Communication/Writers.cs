// Stands in for the Log Server client (VideoOS.LogServer.Communication.Writers). The Log Server itself is not
// here: each writer hands what it is sent to an in-memory store for its server address, which keeps the
// registered categories, source types and messages, and the written entries with their text filled in.
// Each entry is also written to the caller's log, so a run can show it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VideoOS.Diagnostics.Logging;
using VideoOS.LogServer.Communication.LogWriterServiceReference;

namespace VideoOS.LogServer.Communication.Writers
{
    public interface ILogWriter
    {
        Task RegisterCategoriesAsync(IEnumerable<LogMessageCategory> categories);
        Task RegisterSourceTypesAsync(IEnumerable<LogMessageSourceType> sourceTypes);
        Task RegisterLogMessagesAsync(IEnumerable<LogMessage> messages);
        Task WriteLoglineAsync(Guid messageId, IDictionary<string, string> parameters, DateTime utcTime, string source,
            string user, string userLocation, string relatedObject, string relatedLocation, string context,
            LogLevel logLevel, PermissionType permission);
    }

    /// <summary>One written entry, as the Log Server stores it.</summary>
    public class LogEntry
    {
        public Guid MessageId { get; set; }
        public DateTime UtcTime { get; set; }
        public string Category { get; set; }
        public string Source { get; set; }
        public string User { get; set; }
        public LogLevel Level { get; set; }
        public string Text { get; set; }
        public IDictionary<string, string> Parameters { get; set; }
    }

    public static class LogWriterFactory
    {
        public static ILogWriter Create(ILog logger, Uri logServerUri) => new LogWriter(logger, LogServerStore.For(logServerUri));
    }

    /// <summary>What one Log Server holds, by its address.</summary>
    public class LogServerStore
    {
        private static readonly Dictionary<string, LogServerStore> Stores = new Dictionary<string, LogServerStore>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, LogMessageCategory> Categories { get; } = new Dictionary<string, LogMessageCategory>();
        public Dictionary<string, LogMessageSourceType> SourceTypes { get; } = new Dictionary<string, LogMessageSourceType>();
        public Dictionary<Guid, LogMessage> Messages { get; } = new Dictionary<Guid, LogMessage>();
        public List<LogEntry> Entries { get; } = new List<LogEntry>();

        public static LogServerStore For(Uri logServerUri)
        {
            lock (Stores)
            {
                var key = logServerUri.GetLeftPart(UriPartial.Authority);
                if (!Stores.TryGetValue(key, out var store)) Stores[key] = store = new LogServerStore();
                return store;
            }
        }
    }

    internal sealed class LogWriter : ILogWriter
    {
        private readonly ILog _logger;
        private readonly LogServerStore _store;

        public LogWriter(ILog logger, LogServerStore store)
        {
            _logger = logger;
            _store = store;
        }

        public Task RegisterCategoriesAsync(IEnumerable<LogMessageCategory> categories)
        {
            lock (_store) foreach (var c in categories) _store.Categories[c.Id] = c;
            return Task.CompletedTask;
        }

        public Task RegisterSourceTypesAsync(IEnumerable<LogMessageSourceType> sourceTypes)
        {
            lock (_store) foreach (var s in sourceTypes) _store.SourceTypes[s.Id] = s;
            return Task.CompletedTask;
        }

        /// <summary>A message must name a registered category and source type, as the server checks.</summary>
        public Task RegisterLogMessagesAsync(IEnumerable<LogMessage> messages)
        {
            lock (_store)
            {
                foreach (var m in messages)
                {
                    if (!_store.Categories.ContainsKey(m.Category) || !_store.SourceTypes.ContainsKey(m.SourceType))
                        throw new CommunicationServiceException($"Message {m.Id} names an unregistered category or source type.");
                    _store.Messages[m.Id] = m;
                }
            }
            return Task.CompletedTask;
        }

        /// <summary>Stores the entry with the message's en-US text, its {name} placeholders filled from the parameters.</summary>
        public Task WriteLoglineAsync(Guid messageId, IDictionary<string, string> parameters, DateTime utcTime, string source,
            string user, string userLocation, string relatedObject, string relatedLocation, string context,
            LogLevel logLevel, PermissionType permission)
        {
            LogEntry entry;
            lock (_store)
            {
                if (!_store.Messages.TryGetValue(messageId, out var message))
                    throw new CommunicationServiceException($"Message {messageId} is not registered.");
                var text = message.MessageTexts?.FirstOrDefault(t => t.LanguageCode == "en-US")?.MessageText ?? string.Empty;
                foreach (var p in parameters ?? new Dictionary<string, string>())
                    text = text.Replace("{" + p.Key + "}", p.Value);
                entry = new LogEntry
                {
                    MessageId = messageId, UtcTime = utcTime, Category = message.Category, Source = source,
                    User = user, Level = logLevel, Text = text, Parameters = parameters
                };
                _store.Entries.Add(entry);
            }
            _logger?.LogInfo($"Audit log entry [{entry.Category}/{entry.Source}] {entry.Text}");
            return Task.CompletedTask;
        }
    }
}
