// Stands in for the Log Server client's service reference (VideoOS.LogServer.Communication.LogWriterServiceReference):
// the data contracts that callers register with the Log Server and write to it.
using System;

namespace VideoOS.LogServer.Communication.LogWriterServiceReference
{
    public enum LogType { System, AuditLog, Audit = AuditLog, Rule }

    public enum LogLevel { INFO, Information = INFO, WARNING, ERROR }

    public enum PermissionType { NONE, None = NONE }

    public class LogMessageText
    {
        public string LanguageCode { get; set; }
        public string MessageText { get; set; }
    }

    /// <summary>A message template; its texts may hold {name} placeholders for the entry's parameters.</summary>
    public class LogMessage
    {
        public Guid Id { get; set; }
        public LogType LogType { get; set; }
        public string Category { get; set; }
        public string SourceType { get; set; }
        public LogMessageText[] MessageTexts { get; set; }
    }

    public class LogMessageCategoryText
    {
        public string LanguageCode { get; set; }
        public string Text { get; set; }
    }

    public class LogMessageCategory
    {
        public string Id { get; set; }
        public LogMessageCategoryText[] LogMessageCategoryTexts { get; set; }
    }

    public class LogMessageSourceTypeText
    {
        public string LanguageCode { get; set; }
        public string Text { get; set; }
    }

    public class LogMessageSourceType
    {
        public string Id { get; set; }
        public LogMessageSourceTypeText[] LogMessageSourceTypeTexts { get; set; }
    }
}
