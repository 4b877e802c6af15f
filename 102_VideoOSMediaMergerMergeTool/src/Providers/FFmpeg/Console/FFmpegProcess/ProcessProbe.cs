/*
 * Runs the probe executable once with the given arguments and returns all of its standard output.
 * The process is closed in every case, including a timeout.
 */
namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.FFmpegProcess;

internal class ProcessProbe : ProcessSynchronous
{
    private readonly string _command;

    internal ProcessProbe(string command)
    {
        this._command = command;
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
