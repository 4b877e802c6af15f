/*
 * Separates failures caused by the input from failures caused by the output.
 */
namespace VideoOS.MediaMerger.MergeTool
{
    public enum ExceptionReason
    {
        InputError,
        OutputError,
    }
}
