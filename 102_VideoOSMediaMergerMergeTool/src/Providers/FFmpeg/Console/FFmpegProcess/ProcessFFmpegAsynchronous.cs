/*
 * Runs the executable once with the given arguments, passing output and error lines to the
 * caller's handlers. It closes the process afterwards in every case, including a timeout
 * exception.
 */
using System.Diagnostics;

namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.FFmpegProcess;

internal class ProcessFFmpegAsynchronous : ProcessAsynchronous
{
    private readonly string _command;

    internal ProcessFFmpegAsynchronous(string command)
    {
        this._command = command;
    }

    internal void Run(string arguments, DataReceivedEventHandler outputHandler, DataReceivedEventHandler errorHandler)
    {
        try
        {
            this.CreateProcess(_command, arguments, outputHandler, errorHandler);
            this.RunProcess();
        }
        finally
        {
            this.CloseProcess();
        }
    }
}
