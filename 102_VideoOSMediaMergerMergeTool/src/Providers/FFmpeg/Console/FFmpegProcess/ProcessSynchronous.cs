using System;
using System.Diagnostics;
using System.Threading.Tasks;

using VideoOS.MediaMerger.MergeTool.Exceptions;

namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.FFmpegProcess;

/// <summary>
/// Base for runs that block until exit, with a fixed limit of 300,000 ms, which is five minutes in
/// total.
/// </summary>
internal abstract class ProcessSynchronous : ProcessBase
{
    private const int SynchronousProcessWaitTime = 300_000; // milliseconds

    private Task<string> _standardOutputTask;

    protected ProcessSynchronous()
        : base()
    { }

    protected override void CreateProcess(string command, string arguments)
    {
        lock (_processLock)
        {
            base.CreateProcess(command, arguments);
            _standardOutputTask = null;

            // Only standard output is redirected, so ReadStandardOutput can return it after the
            // run.
            _process.StartInfo.RedirectStandardOutput = true;
        }
    }

    protected override void RunProcess()
    {
        lock (_processLock)
        {
            _process.Start();
            _standardOutputTask = _process.StandardOutput.ReadToEndAsync();
        }

        try
        {
            // This is a single total wait, unlike the idle-based loop in ProcessAsynchronous.
            _process?.WaitForExit(SynchronousProcessWaitTime);
        }
        catch (ObjectDisposedException ex)
        {
            // There is a chance that the process is closed since this method is running in another thread.
            // In that case this exception will be thrown after exiting this method.
        }
        catch (InvalidOperationException ex)
        {
            // Another chance for a "random" AV due to the BeginOutputReadLine/BeginErrorReadLine methods.
        }

        lock (_processLock)
        {
            // Still running after five minutes: the process is stopped and a timeout exception is
            // thrown.
            if (_process?.HasExited == false)
            {
                // Kill process will cause Cleanup() method to be called, where the ocuring ObjectDisposedException will be handled.
                KillProcess();

                throw new MergeToolTimeOutException("Process failed to complete in a timely manner");
            }
        }
    }

    protected string ReadStandardOutput()
    {
        lock (_processLock)
        {
            // If the process is already gone the result is "", not an exception.
            if (_standardOutputTask != null)
            {
                return _standardOutputTask.GetAwaiter().GetResult() ?? "";
            }

            return _process?.StandardOutput.ReadToEnd() ?? "";
        }
    }
}
