/*
 * The outcome of processing one source file, starting from NotProcessed.
 */
namespace VideoOS.MediaMerger.MergeTool
{
    public enum FileStatus
    {
        NotProcessed,
        Success,
        FileNotFound,
        FileNotAccessible,
        ProbeError,
        Failed
    }
}
