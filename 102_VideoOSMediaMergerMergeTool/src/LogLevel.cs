/*
 * Severities numbered 1 to 4 in rising order; no member has the value zero.
 */
namespace VideoOS.MediaMerger.MergeTool
{
    public enum LogLevel
    {
        Debug = 1,
        Information = 2,
        Warning = 3,
        Error = 4,
    }
}
