/*
 * Runs the executable once, waits for it and returns its whole standard output. The process is
 * closed whether or not the run fails.
 */
namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.FFmpegProcess;

internal class ProcessFFmpegSynchronous : ProcessSynchronous
{
    private readonly string _command;

    internal ProcessFFmpegSynchronous(string command)
    {
        _command = command;
    }

    internal string Run(string arguments)
    {
        try
        {
            this.CreateProcess(_command, arguments);
            this.RunProcess();
            return this.ReadStandardOutput();
        }
        finally
        {
            this.CloseProcess();
        }
    }
}
