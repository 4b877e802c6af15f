/*
 * Per-source transcode status with fixed numeric values from 0 to 4.
 */
namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console
{
    internal enum SourceTranscodeState
    {
        NotStarted = 0,
        Running = 1,
        Succesful = 2,
        Timeout = 3,
        Failed = 4,

    }
}
