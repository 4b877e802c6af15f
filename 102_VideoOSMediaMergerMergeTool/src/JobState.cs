/*
 * The stages of a job, plus the outcomes Completed, Cancelled and Failed.
 */
namespace VideoOS.MediaMerger.MergeTool
{
    public enum JobState
    {
        None,
        Preparing,
        Transcoding,
        Merging, 
        Cleanup,
        Completed,
        Cancelled,
        Failed
    }
}
