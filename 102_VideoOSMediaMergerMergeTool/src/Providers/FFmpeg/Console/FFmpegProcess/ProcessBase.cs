/*
 * Wraps one external process at a time. CreateProcess configures it with no shell or window and
 * with standard input redirected. The subclass's RunProcess starts it and waits, then CloseProcess
 * or KillProcess tears it down and nulls the field. Every use of _process here is guarded by
 * _processLock, so a kill from another thread or from Dispose cannot race a running wait.
 * Disposing kills any process still alive.
 */
using System;
using System.Diagnostics;

namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.FFmpegProcess;

internal abstract class ProcessBase : IProcess, IDisposable
{
    private const int KillWaitTime = 10_000; // Ten seconds

    /// <summary>
    /// Protected so subclasses take the same lock around their own uses of _process.
    /// </summary>
    protected object _processLock = new object();

    private string _command = "";
    private string _arguments = "";

    protected Process _process;

    private bool _disposed = false;

    protected ProcessBase() { }

    protected virtual void CreateProcess(string command, string arguments)
    {
        _command = command;
        _arguments = arguments;

        _process = new Process();
        _process.StartInfo.FileName = command;
        _process.StartInfo.Arguments = arguments;
        _process.StartInfo.UseShellExecute = false;
        _process.StartInfo.CreateNoWindow = true;
        // Standard input is redirected so KillProcess can send q to stop ffmpeg gracefully.
        _process.StartInfo.RedirectStandardInput = true;
    }

    protected abstract void RunProcess();

    public string Command
    {
        get { return _command; }
    }

    public string Arguments
    {
        get { return _arguments; }
    }

    protected virtual void Cleanup()
    {
    }

    protected void CloseProcess()
    {
        lock (_processLock)
        {
            if (_process != null)
            {
                try
                {
                    // A finished process is cleaned up and released. A running one goes through
                    // KillProcess, which also calls Cleanup and disposes it.
                    if (_process.HasExited)
                    {
                        Cleanup();
                        _process.Close();
                        _process.Dispose();
                    }
                    else
                    {
                        KillProcess();
                    }
                }
                finally
                {
                    // Reset even when Close or the kill throws, so later calls see no process.
                    _process = null;
                }
            }
        }
    }

    public void KillProcess()
    {
        lock (_processLock)
        {
            if (_process != null)
            {
                try
                {
                    Cleanup();

                    _process.StandardInput.Write("q"); // Stops the ffmpeg process, 'q' works on windows and linux, 'SIGINT' (ctrl + C) works only windows, 'SIGTERM' (kill -s SIGTERM pid) works only on linux.

                    // Waits up to ten seconds for a graceful exit before forcing termination.
                    _process.WaitForExit(KillWaitTime);

                    if (!_process.HasExited)
                    {
                        _process.Kill();
                    }

                    _process.Dispose();
                }
                finally
                {
                    _process = null;
                }
            }
        }
    }

    protected virtual void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            if (disposing)
            {
                KillProcess();
                // Dispose managed resources.
            }

            // Note disposing has been done.
            _disposed = true;
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
