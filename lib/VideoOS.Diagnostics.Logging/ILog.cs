namespace VideoOS.Diagnostics.Logging
{
    /// <summary>
    /// A named log. Entries below the log's level are skipped; the Is...Enabled flags tell the level.
    /// </summary>
    public interface ILog
    {
        bool IsDebugEnabled { get; }
        bool IsInfoEnabled { get; }
        bool IsWarningEnabled { get; }
        bool IsErrorEnabled { get; }

        void Flush();

        void LogDebug(string entry);
        void LogDebug(string entryFormat, params object[] args);
        void LogInfo(string entry);
        void LogInfo(string entryFormat, params object[] args);
        void LogWarning(string entry);
        void LogWarning(string entryFormat, params object[] args);
        void LogError(string entry);
        void LogError(string entryFormat, params object[] args);
    }
}
