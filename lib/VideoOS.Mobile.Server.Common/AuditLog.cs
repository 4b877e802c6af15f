using System;
using VideoOS.Mobile.Portable.Log;

namespace VideoOS.Mobile.AuditLog
{
    /// <summary> Entries of the audit log about a mobile server's settings. </summary>
    public interface IAuditLog
    {
        void SettingChanged(string serverName, string setting, string oldValue, string newValue);
        void AddedItem(string serverName, string item, string value);
        void RemovedItem(string serverName, string item, string value);
        void UpdatedItem(string serverName, string item, string oldValue, string newValue);
    }

    public static class AuditLogManager
    {
        private static readonly IAuditLog _defaultLog = new LoggerAuditLog();

        /// <summary> The audit log in use. </summary>
        public static IAuditLog GetDefaultLog() => _defaultLog;


        /// <summary> Writes audit entries to the log (Logger.Instance) as Info lines. </summary>
        private class LoggerAuditLog : IAuditLog
        {
            public void SettingChanged(string serverName, string setting, string oldValue, string newValue) => Write(serverName, $"'{setting}' changed from '{oldValue}' to '{newValue}'");
            public void AddedItem(string serverName, string item, string value) => Write(serverName, $"'{item}' added: {value}");
            public void RemovedItem(string serverName, string item, string value) => Write(serverName, $"'{item}' removed: {value}");
            public void UpdatedItem(string serverName, string item, string oldValue, string newValue) => Write(serverName, $"'{item}' updated from {oldValue} to {newValue}");

            private static void Write(string serverName, string text) => Log.Info("AuditLog", serverName + ": " + text);
        }
    }
}
