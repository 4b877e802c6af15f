/*
 * Exposes the executable and the argument string of a process to run.
 */
namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.FFmpegProcess
{
    internal interface IProcess
    {
        string Command { get; }
        string Arguments { get; }
    }
}
