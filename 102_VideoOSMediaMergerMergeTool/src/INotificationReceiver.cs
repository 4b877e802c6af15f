/*
 * Callback sink for job state transitions, which carry the old and new state, and for per-file
 * transcode progress counts.
 */
namespace VideoOS.MediaMerger.MergeTool
{
    internal interface INotificationReceiver
    {
        void StateChanged(JobState preState, JobState postState);

        void TranscodeProgress(SourceFile sourceFile, int totalCount, int currentIndex, int totalProgress,
            int currentProgress);
    }
}
