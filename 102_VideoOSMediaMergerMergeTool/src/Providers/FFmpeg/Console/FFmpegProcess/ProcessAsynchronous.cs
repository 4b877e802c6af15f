using System;
using System.Diagnostics;

using VideoOS.MediaMerger.MergeTool.Exceptions;

namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.FFmpegProcess;

/// <summary>
/// Base for runs whose stdout and stderr are read line by line through events. A run counts as
/// stalled only when neither stream has produced a line for AsynchronousProcessWaitTime.
/// </summary>
internal abstract class ProcessAsynchronous : ProcessBase
{
    /// <summary>
    /// This is the idle window, not a total limit. A run that keeps writing progress lines may go
    /// on for any length of time.
    /// </summary>
    private const int AsynchronousProcessWaitTime = 60_000; // milliseconds

    private DateTime _lastDataReceived = DateTime.MinValue;
    private DateTime _lastErrorReceived = DateTime.MinValue;
    private DataReceivedEventHandler _outputHandler;
    private DataReceivedEventHandler _errorHandler;

    protected ProcessAsynchronous()
        : base()
    { }

    protected void CreateProcess(string command, string arguments, DataReceivedEventHandler outputHandler, DataReceivedEventHandler errorHandler)
    {
        // These handlers are kept so that Cleanup can detach the same delegates later.
        _outputHandler = outputHandler;
        _errorHandler = errorHandler;

        lock (_processLock)
        {
            base.CreateProcess(command, arguments);

            _process.StartInfo.RedirectStandardError = true;
            _process.StartInfo.RedirectStandardOutput = true;

            // The caller's handlers are attached before the timestamp handlers, so both see every
            // line.
            _process.OutputDataReceived += outputHandler;
            _process.ErrorDataReceived += errorHandler;

            _process.OutputDataReceived += process_OutputDataReceived;
            _process.ErrorDataReceived += process_ErrorDataReceived;
        }
    }

    /// <summary>
    /// This only records the time of the last output line. The timestamp is read without a lock in
    /// ContinueToWait, so a read may be slightly stale.
    /// </summary>
    private void process_OutputDataReceived(object sender, DataReceivedEventArgs e)
    {
        _lastDataReceived = DateTime.Now;
    }

    private void process_ErrorDataReceived(object sender, DataReceivedEventArgs e)
    {
        _lastErrorReceived = DateTime.Now;
    }

    /// <summary>
    /// Returns false once the process has exited or is gone. Otherwise it returns true while either
    /// stream produced a line within the last 60 seconds.
    /// </summary>
    private bool ContinueToWait()
    {
        lock (_processLock)
        {
            // A null process counts as exited, so the loop ends after KillProcess or CloseProcess
            // has run on another thread.
            if (_process?.HasExited ?? true)
            {
                return false;
            }
        }

        DateTime now = DateTime.Now;

        var dataReceiveTime = _lastDataReceived;
        if ((now - dataReceiveTime).TotalMilliseconds < AsynchronousProcessWaitTime)
        {
            return true;
        }

        var errorReceiveTime = _lastErrorReceived;
        if ((now - errorReceiveTime).TotalMilliseconds < AsynchronousProcessWaitTime)
        {
            return true;
        }

        return false;
    }

    protected override void RunProcess()
    {
        // Both timestamps are reset before Start, so the first idle window is counted from launch
        // and not from DateTime.MinValue.
        _lastDataReceived = _lastErrorReceived = DateTime.Now;

        lock (_processLock)
        {
            _process.Start();

            // The Begin*ReadLine calls must come after Start, or they throw.
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
        }

        while (ContinueToWait())
        {
            try
            {
                // Each wait lasts at most one idle window. ContinueToWait then decides whether
                // output has kept arriving.
                _process?.WaitForExit(AsynchronousProcessWaitTime);
            }
            catch (ObjectDisposedException ex)
            {
                // There is a chance that the process is closed since this method is running in another thread.
                // In that case this exception will be thrown AFTER exiting this while loop.
            }
            catch (InvalidOperationException ex)
            {
                // Another chance for a "random" AV due to the BeginOutputReadLine/BeginErrorReadLine methods.
                // We are not able to take a lock here because we are actually sleeping in this thread.
            }
        }

        lock (_processLock)
        {
            // The loop can only end with the process still running when it went silent on both
            // streams. In that case it is stopped and the run reported as timed out.
            if (_process?.HasExited == false)
            {
                // Kill process will cause Cleanup() method to be called, where the ocuring ObjectDisposedException will be handled.
                KillProcess();

                throw new MergeToolTimeOutException("Process failed to complete in a timely manner");
            }
        }
    }

    /// <summary>
    /// Detaches every handler attached in CreateProcess. KillProcess calls this before disposing
    /// the process.
    /// </summary>
    protected override void Cleanup()
    {
        lock (_processLock)
        {
            base.Cleanup();

            if (_process != null)
            {
                _process.OutputDataReceived -= _outputHandler;
                _process.ErrorDataReceived -= _errorHandler;

                _process.OutputDataReceived -= process_OutputDataReceived;
                _process.ErrorDataReceived -= process_ErrorDataReceived;
            }
        }
    }
}
