/*
 * Public handle for one merge job. Run returns a JobResult, Cancel stops the job, and the two
 * events report state changes and transcode progress.
 */
using System;

namespace VideoOS.MediaMerger.MergeTool
{
    public interface IJob : IDisposable
    {
        Guid Id { get; }
        JobResult Run();
        void Cancel();
        event EventHandler<StateChangedEventArgs> StateChanged;
        event EventHandler<TranscodeProgressEventArgs> TranscodeProgress;
    }
}
