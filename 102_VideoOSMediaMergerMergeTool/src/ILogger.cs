/*
 * Logging contract that exposes a LogLevel and one method per severity, each taking an entry
 * string with params arguments.
 */
namespace VideoOS.MediaMerger.MergeTool
{
    public interface ILogger
    {
        LogLevel LogLevel { get; }

        void LogDebug(string entry, params object[] args);
        void LogInformation(string entry, params object[] args);
        void LogWarning(string entry, params object[] args);
        void LogError(string entry, params object[] args);
    }
}
