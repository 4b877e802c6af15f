/*
 * The overall job outcome: full, partial or empty completion, failure, or cancellation.
 */
namespace VideoOS.MediaMerger.MergeTool
{
    public enum ResultCode
    {
        Completed,
        CompletedPartly,
        CompletedNoOutputGenerated,
        Failed,
        Cancelled
    }
}
