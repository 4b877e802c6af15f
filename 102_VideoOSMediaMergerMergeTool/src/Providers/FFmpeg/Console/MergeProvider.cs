/*
 * Runs a merge job with the external ffmpeg and ffprobe executables. Each existing source file is
 * probed, and the valid ones are transcoded one at a time into temporary .mkv files in the temp
 * folder. The files that contain frames are listed in an ffconcat file, and a single ffmpeg run
 * joins them into the target. The job moves through the Preparing, Transcoding, Merging and
 * Cleanup states, and reports each change and each percent of transcode progress to an optional
 * receiver. Cancel sets a shared flag that is checked between steps, and kills whichever process
 * _currentProcessRunning holds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using VideoOS.MediaMerger.MergeTool;
using VideoOS.MediaMerger.MergeTool.Options;
using VideoOS.MediaMerger.MergeTool.Options.AV1;
using VideoOS.MediaMerger.MergeTool.Options.H264;
using VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.CommandBuilders;
using VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.Extensions;
using VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.FFmpegProcess;

namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console
{
    /// <summary>A ffmpeg merge provider.</summary>
    /// <seealso cref="IMergeProvider"/>
    internal class MergeProvider : IMergeProvider, IDisposable
    {
        /// <summary>
        /// Full path of ffmpeg.exe, built from the install folder path and checked to exist by the
        /// constructor.
        /// </summary>
        private readonly string _ffmpegCommand;
        private readonly string _ffprobeCommand;

        /// <summary>
        /// Passed to Logger.Log on every log call; the constructor accepts null here.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Current job state. Only SetState changes it, and FindFinalResultCode reads it after
        /// cleanup to choose the result.
        /// </summary>
        private JobState _state;
        private INotificationReceiver? _notificationReceiver;
        /// <summary>
        /// The ffmpeg or ffprobe process that is running now. It is set only for the duration of
        /// each Run call so that Cancel can kill it, and is null between runs.
        /// </summary>
        private ProcessBase? _currentProcessRunning;

        /// <summary>
        /// Both exist only while the Transcode loop runs. TranscodeOutputHandler skips its progress
        /// work when they are null.
        /// </summary>
        private FrameProgressParser? _frameProgressParser;
        private TranscodeProgress? _transcodeProgress;
        /// <summary>
        /// Name of the ffconcat list file, unique to each provider instance; GetMergeListFile
        /// places it in the temp folder.
        /// </summary>
        private string _tempFileName = string.Format("{0}.lst", Guid.NewGuid());

        /// <summary>
        /// Set by Cancel and never reset, so a cancelled provider instance also ends any later job
        /// as Cancelled.
        /// </summary>
        private bool _cancelled;
        private bool _disposed;

        /// <summary>Initializes a new instance of the <see cref="MergeProvider"/> class.</summary>
        /// <param name="ffmpegInstallFolder">Pathname of the ffmpeg install folder.</param>
        /// <param name="logger">Optional. The logger.</param>
        /// <exception cref="ArgumentNullException">Thrown when one or more required arguments are null.</exception>
        /// <exception cref="MergeToolException">Thrown when a Merge Tool error condition occurs.</exception>
        internal MergeProvider(DirectoryInfo ffmpegInstallFolder, ILogger? logger = null)
        {
            _logger = logger;

            if (ffmpegInstallFolder == null)
            {
                throw new ArgumentNullException(nameof(ffmpegInstallFolder));
            }

            if (!ffmpegInstallFolder.Exists)
            {
                throw new MergeToolException("FFmpeg install folder not found: " + ffmpegInstallFolder.FullName);
            }

            // The executable paths join the folder with a backslash and the fixed names ffmpeg.exe
            // and ffprobe.exe. A missing folder or a missing executable stops construction with
            // MergeToolException.
            _ffmpegCommand = ffmpegInstallFolder.FullName + "\\ffmpeg.exe";
            if (!File.Exists(_ffmpegCommand))
            {
                throw new MergeToolException("The command ffmpeg.exe not found in specified FFmpeg install folder: " + ffmpegInstallFolder.FullName);
            }

            _ffprobeCommand = ffmpegInstallFolder.FullName + "\\ffprobe.exe";
            if (!File.Exists(_ffprobeCommand))
            {
                throw new MergeToolException("The command ffprobe.exe not found in specified FFmpeg install folder: " + ffmpegInstallFolder.FullName);
            }
        }

        /// <summary>Sets the notification receiver.</summary>
        /// <param name="notificationReceiver">The notification receiver.</param>
        void IMergeProvider.SetNotificationReceiver(INotificationReceiver notificationReceiver)
        {
            // SetState and NotifyReceiver use this reference. Until it is set, no notifications
            // are sent.
            _notificationReceiver = notificationReceiver;
        }

        /// <summary>
        /// Maps the final state to a result code. Completed becomes CompletedNoOutputGenerated when
        /// the target is missing or empty, CompletedPartly when the target has data but any source
        /// file is not Success, and Completed otherwise. Cancelled maps to Cancelled, and every
        /// other state maps to Failed. For example, three sources where one has ProbeError and the
        /// target is non-empty give CompletedPartly.
        /// </summary>
        private ResultCode FindFinalResultCode(IEnumerable<SourceFile> sourceFiles, TargetFile targetFile)
        {
            switch (_state)
            {
                case JobState.Completed:
                    // Transcoded and merged?
                    if (!targetFile.File.ExistsAndHasData())
                    {
                        return ResultCode.CompletedNoOutputGenerated;
                    }
                    if (sourceFiles.Any(sourceFile => sourceFile.FileStatus != FileStatus.Success))
                    {
                        // Produced some output and finished. Not all input files were processed
                        return ResultCode.CompletedPartly;
                    }

                    return ResultCode.Completed;

                case JobState.Cancelled:
                    return ResultCode.Cancelled;

                default:
                    return ResultCode.Failed;
            }
        }

        /// <summary>
        /// Runs transcode and then merge for sources that are already validated. The cancel flag is
        /// checked before each phase, so a cancel during probing or transcoding skips the merge.
        /// </summary>
        private ResultCode RunMergeJob(IEnumerable<Source> sources, TargetFile targetFile, DirectoryInfo tempFolder, IOptions options)
        {
            if (_cancelled)
            {
                return ResultCode.Cancelled;
            }

            SetState(JobState.Transcoding);

            // Transcode returns no failure result; the outcome for each file is kept on its Source
            // and SourceFile.
            Transcode(sources, tempFolder, options);
            if (_cancelled)
            {
                return ResultCode.Cancelled;
            }

            SetState(JobState.Merging);

            if (!Merge(sources, targetFile, tempFolder, options))
            {
                return ResultCode.Failed;
            }

            return ResultCode.Completed;
        }

        /// <summary>Merge media.</summary>
        /// <param name="sourceFiles">   The source files.</param>
        /// <param name="targetFile">    The target file.</param>
        /// <param name="tempFolder">    Pathname of the temporary folder.</param>
        /// <param name="options">       Options for controlling the operation.</param>
        /// <param name="logger">        Optional.</param>
        /// <returns>A JobResult.</returns>
        JobResult IMergeProvider.MergeMedia(IEnumerable<SourceFile> sourceFiles, TargetFile targetFile, DirectoryInfo tempFolder, IOptions options, ILogger? logger)
        {
            return RunMergeJob(sourceFiles, targetFile, tempFolder, options, logger);
        }

        /// <summary>
        /// Top-level job. It validates the sources, runs the job only when at least one source is
        /// valid, always cleans up, and then sets Cancelled or Completed. Any exception that
        /// escapes sets Failed and is logged. This includes an exception from GetValidSources, in
        /// which case cleanup does not run. The JobResult carries the caller's source file list,
        /// whose statuses were updated along the way.
        /// </summary>
        private JobResult RunMergeJob(IEnumerable<SourceFile> sourceFiles, TargetFile targetFile, DirectoryInfo tempFolder, IOptions options, ILogger? logger = null)
        {
            ResultCode resultState = ResultCode.Failed;

            try
            {
                SetState(JobState.Preparing);

                IEnumerable<Source> sources = GetValidSources(sourceFiles);
                try
                {
                    // With no valid sources nothing is transcoded. The state still ends as
                    // Completed or Cancelled, and the result depends only on whether the target
                    // file already holds data.
                    if (sources.Any())
                    {
                        resultState = RunMergeJob(sources, targetFile, tempFolder, options);
                    }
                }
                finally
                {
                    // Always run cleanup
                    SetState(JobState.Cleanup);
                    Cleanup(sourceFiles, sources, tempFolder, options);
                }

                // A merge that returned false still reaches Completed here, and the result then
                // depends on whether the target file has data.
                SetState(_cancelled ? JobState.Cancelled : JobState.Completed);

                // This replaces the value returned by the inner RunMergeJob, so the code returned
                // comes from the end state, the target file and the per-file statuses.
                resultState = FindFinalResultCode(sourceFiles, targetFile);
            }
            catch (Exception e)
            {
                SetState(JobState.Failed);

                resultState = ResultCode.Failed;
                
                Logger.Log(_logger, LogLevel.Error, "Failed to run merge job: {0}", e);
            }

            return new JobResult(sourceFiles, resultState);
        }

        // Check for cancelled condition.
        private bool Cancelled()
        {
            return _cancelled;
        }

        // Check source files and probe information for validation.
        // We create a new list of sources here since the invalid filter.
        private IEnumerable<Source> GetValidSources(IEnumerable<SourceFile> sourceFiles)
        {
            List<Source> sources = new List<Source>();
            foreach (SourceFile sourceFile in sourceFiles)
            {
                if (_cancelled)
                {
                    break;
                }

                if (sourceFile.File.Exists)
                {
                    if (ProbeMedia.GetProbeInfo(sourceFile.File, Cancelled, RunProbe, out ProbeInfo? probeInfo))
                    {
                        sources.Add(new Source(sourceFile, probeInfo));
                        continue;
                    }
                    else
                    {
                        sourceFile.FileStatus = FileStatus.ProbeError;
                        Logger.Log(_logger, LogLevel.Warning, "Failed to probe file. File: {0}", sourceFile.File.Name);
                    }
                }
                else
                {
                    sourceFile.FileStatus = FileStatus.FileNotFound;
                    Logger.Log(_logger, LogLevel.Warning, "Could not find source file. File: {0}", sourceFile.File.Name);
                }
            }

            return sources;
        }

        /// <summary>
        /// Transcodes every valid source in order with shared flags. The output handler updates the
        /// progress tracker from ffmpeg's frame reports. A notification goes out when each file
        /// starts, and again when it finishes if its percentage rose. Once cancelled, the loop
        /// stops after the current file. The progress objects are then cleared so that later output
        /// lines report no progress.
        /// </summary>
        private void Transcode(IEnumerable<Source> sources, DirectoryInfo tempFolder, IOptions options)
        {
            TranscodeFlags flags = TranscodeFlags.None;

            // Disable audio?
            if (options.DisableAudio || !sources.Any(source => source.ProbeInfo.HasAudio))
            {
                // Audio is dropped for all files when the option asks for it or when no source has
                // an audio stream. If any one source has audio, the flag stays clear for every
                // file.
                flags |= TranscodeFlags.DisableAudio;
            }

            // Create progress handler and initialize
            _frameProgressParser = new FrameProgressParser();
            // The totals come from the probed frame counts. Each count is above zero because
            // ProbeVideoStream rejects zero, so the percentage divisions in TranscodeProgress
            // always have a non-zero divisor.
            _transcodeProgress = new TranscodeProgress(sources.Count(), sources.Sum(source => source.ProbeInfo.FrameCount));

            foreach (Source source in sources)
            {
                _transcodeProgress.SetSource(source);
                NotifyReceiver(_transcodeProgress);

                Transcode(source, tempFolder, flags, options);

                if (_transcodeProgress.UpdateFileProcessedProgress())
                {
                    NotifyReceiver(_transcodeProgress);
                }

                if (_cancelled)
                {
                    break;
                }
            }

            _transcodeProgress = null;
            _frameProgressParser = null;
        }

        /// <summary>
        /// Gets the transcode command builder based on what encodeLibrary is selected in the Options, for instance IOptionsH264 or IOptionsAV1
        /// </summary>
        /// <param name="options">IOption Options, we only handle IOptionsH264 and IOptionsAV1</param>
        /// <returns>Transcode Command Builder Object</returns>
        private TranscodeCommandBuilder GetTranscodeCommand(IOptions options)
        {
            if (options is IOptionsH264 optionsH264)
            {
                switch (optionsH264.EncodeLibrary)
                {
                    case Options.H264.EncodeLibrary.Default:
                    case Options.H264.EncodeLibrary.LibOpenh264:
                        return new TranscodeCommandBuilderSoftwareH264LibopenH264();
                    case Options.H264.EncodeLibrary.Libx264:
                        return new TranscodeCommandBuilderSoftwareH264Libx264();
                }
            }
            if (options is IOptionsAV1 optionsAV1)
            {
                switch (optionsAV1.EncodeLibrary)
                {
                    case Options.AV1.EncodeLibrary.Default:
                    case Options.AV1.EncodeLibrary.LibaomAV1:
                        return new TranscodeCommandBuilderSoftwareAV1LibaomAV1();
                    case Options.AV1.EncodeLibrary.LibsvtAV1:
                        return new TranscodeCommandBuilderSoftwareAV1LibsvtAV1();
                }
            }
            // Default Options value is set H264
            return new TranscodeCommandBuilderSoftwareH264LibopenH264();
        }
        /// <summary>
        /// Transcodes one source into a file named after SourceFile.Id with an .mkv extension in
        /// the temp folder, and records the outcome on both the Source and its SourceFile. Success
        /// is judged only by the output existing with data after RunFFmpeg returns. A timeout is
        /// caught first and recorded as Timeout, and any other exception as Failed. Neither
        /// propagates, so one bad file does not stop the loop.
        /// </summary>
        private void Transcode(Source source, DirectoryInfo tempFolder, TranscodeFlags flags, IOptions options)
        {
            IProcess? process = null;

            try
            {
                string fileName = string.Format("{0}.mkv", source.SourceFile.Id);

                source.TranscodeState = SourceTranscodeState.Running;

                FileInfo outputFile = new FileInfo(Path.Combine(tempFolder.FullName, fileName));

                TranscodeCommandBuilder transcodeCommandBuilder = GetTranscodeCommand(options);
                RunFFmpeg(
                    transcodeCommandBuilder.BuildCommand(source, outputFile, options, flags),
                    TranscodeOutputHandler,
                    TranscodeErrorHandler,
                    out process);

                if (outputFile.ExistsAndHasData())
                {
                    source.TranscodedFile = outputFile;
                    source.TranscodeState = SourceTranscodeState.Succesful;
                    source.SourceFile.FileStatus = FileStatus.Success;
                }
                else
                {
                    source.TranscodeState = SourceTranscodeState.Failed;
                    source.SourceFile.FileStatus = FileStatus.Failed;
                }
            }
            catch (MergeToolTimeOutException e)
            {
                source.TranscodeState = SourceTranscodeState.Timeout;
                source.SourceFile.FileStatus = FileStatus.Failed;
                Logger.Log(_logger, LogLevel.Warning, "Failed to transcode due to timeout. File: {0}  Exception: {1}", source.SourceFile.File.Name, e);
            }
            catch (Exception e)
            {
                source.TranscodeState = SourceTranscodeState.Failed;
                source.SourceFile.FileStatus = FileStatus.Failed;
                Logger.Log(_logger, LogLevel.Warning, "Failed to transcode file. File: {0} Exception: {1}", source.SourceFile.File.Name, e);
            }
        }

        /// <summary>
        /// Returns the same path on every call within one instance, so the file that Merge writes
        /// is the one that Cleanup deletes.
        /// </summary>
        private FileInfo GetMergeListFile(DirectoryInfo tempFolder)
        {
            return new FileInfo(Path.Combine(tempFolder.FullName, _tempFileName));
        }

        /// <summary>
        /// Writes the concat list, then runs ffmpeg once to join the listed files into the target.
        /// Timeouts and other errors during the run are logged and reported as false. An exception
        /// while writing the list is not caught here and reaches the top-level handler.
        /// </summary>
        private bool Merge(IEnumerable<Source> sources, TargetFile targetFile, DirectoryInfo tempFolder, IOptions options)
        {
            IProcess? process = null;

            FileInfo listFile = GetMergeListFile(tempFolder);
            WriteMergeListFile(sources, listFile);

            MergeCommandBuilder mergeCommandBuilder = new MergeCommandBuilder();

            try
            {
                RunFFmpeg(
                    mergeCommandBuilder.BuildCommand(targetFile.File, listFile, options),
                    MergeOutputHandler,
                    MergeErrorHandler,
                    out process);
            }
            catch (MergeToolTimeOutException e)
            {
                Logger.Log(_logger, LogLevel.Error, "Failed to merge due to timeout. Exception: {0}", e);
                return false;
            }
            catch (Exception e)
            {
                Logger.Log(_logger, LogLevel.Error, "Failed to merge due to error. Exception: {0}", e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds an ffconcat 1.0 list of transcoded files that succeeded, still exist with data,
        /// and show more than zero packets on stream 0 under ffprobe. Paths get forward slashes
        /// inside single quotes, e.g. C:\tmp\a.mkv becomes file 'C:/tmp/a.mkv'. A Succesful source
        /// whose output has disappeared is marked FileNotFound, which later makes a completed job
        /// CompletedPartly. The list may end up holding only the header line.
        /// </summary>
        private void WriteMergeListFile(IEnumerable<Source> sources, FileInfo file)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("ffconcat version 1.0");

            foreach (Source source in sources)
            {
                if (source.TranscodeState != SourceTranscodeState.Succesful)
                {
                    continue;
                }

                if (source.TranscodedFile.ExistsAndHasData())
                {
                    // Only add transcoded files that contain frames
                    if (ProbeMedia.ProbeFrameCount(source.TranscodedFile!, 0, Cancelled, RunProbe, out long frameCount) && (frameCount > 0))
                    {
                        builder.AppendLine("file '" + source.TranscodedFile!.FullName.Replace('\\', '/') + "'");
                    }
                }
                else
                {
                    source.SourceFile.FileStatus = FileStatus.FileNotFound;
                }
            }

            File.WriteAllText(file.FullName, builder.ToString());
        }

        /// <summary>
        /// Removes temporary files in a fixed order: the list file, each transcoded file, then
        /// optionally the source files and the temp folder. Each deletion has its own try, so a
        /// failure is logged as a warning and the remaining steps still run. Refresh is called
        /// first because FileInfo and DirectoryInfo cache their Exists value from earlier.
        /// </summary>
        private void Cleanup(IEnumerable<SourceFile> sourceFiles, IEnumerable<Source> sources, DirectoryInfo tempFolder, IOptions options)
        {
            // Delete merge list file
            FileInfo listFile = GetMergeListFile(tempFolder);
            try
            {
                listFile.Refresh();
                if (listFile.Exists)
                {
                    listFile.Delete();
                }
            }
            catch (Exception e)
            {
                Logger.Log(_logger, LogLevel.Warning, "Failed to clean up temporary mergelist file. File: {0} Exception: {1}", listFile.Name, e);
            }

            // Delete all transcoded files
            foreach (Source source in sources)
            {
                try
                {
                    source.TranscodedFile?.Refresh();
                    if ((source.TranscodedFile?.Exists ?? false))
                    {
                        source.TranscodedFile!.Delete();
                    }
                }
                catch (Exception e)
                {
                    Logger.Log(_logger, LogLevel.Warning, "Failed to clean up temporary transcoded file. File: {0} Exception: {1}", source.TranscodedFile?.Name, e);
                }
            }

            // Delete source media files (can be mkv, avi or mp4)
            if (options.DeleteSourceFilesOnCleanup)
            {
                // Source files are deleted whatever their status, including those that failed to
                // probe or transcode.
                foreach (SourceFile sourceFile in sourceFiles)
                {
                    try
                    {
                        sourceFile.File.Refresh();

                        if (sourceFile.File.Exists)
                        {
                            sourceFile.File.Delete();
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Log(_logger, LogLevel.Warning, "Failed to clean up source file. File: {0} Exception: {1}", sourceFile.File.Name, e);
                    }
                }
            }

            // Delete temp folder
            if (options.DeleteTempFolderOnCleanup)
            {
                try
                {
                    tempFolder.Refresh();
                    if (tempFolder.Exists)
                    {
                        // DirectoryInfo.Delete() without recursion removes only an empty folder.
                        // If files remain, the resulting IOException is logged below.
                        tempFolder.Delete();
                    }
                }
                catch (Exception e)
                {
                    Logger.Log(_logger, LogLevel.Warning, "Failed to clean up temporary folder. Folder: {0} Exception: {1}", tempFolder.FullName, e);
                }
            }
        }

        /// <summary>
        /// Called for each stdout line of a transcode run; a null Data marks the end of the stream.
        /// When a line yields a positive processed frame count, progress is updated, and the
        /// receiver is notified only if the file's percentage rose. Every non-null line is also
        /// logged at Debug.
        /// </summary>
        private void TranscodeOutputHandler(object? sender, DataReceivedEventArgs e)
        {
            if (e.Data == null)
            {
                return;
            }

            // Update progress
            if (_transcodeProgress != null)
            {
                if (_frameProgressParser!.GetProcessedFrameCount(e.Data, out long processedFrameCount))
                {
                    if (processedFrameCount > 0)
                    {
                        if (_transcodeProgress.UpdateProgress(processedFrameCount))
                        {
                            NotifyReceiver(_transcodeProgress);
                        }
                    }
                }
            }

            Logger.Log(_logger, LogLevel.Debug, "Transcode process output: {0}", e.Data);
        }

        /// <summary>
        /// Error-stream lines that contain the lowercase text "error" (case-sensitive match) are
        /// logged as Error, and all other lines as Warning.
        /// </summary>
        private void TranscodeErrorHandler(object? sender, DataReceivedEventArgs e)
        {
            if (e.Data == null)
            {
                return;
            }

            Logger.Log(_logger, e.Data.Contains("error") ? LogLevel.Error : LogLevel.Warning, "Transcode process error output: {0}", e.Data);
        }

        private void MergeOutputHandler(object? sender, DataReceivedEventArgs e)
        {
            if (e.Data == null)
            {
                return;
            }

            // Merge output is only logged, because no progress is tracked for the merge step.
            Logger.Log(_logger, LogLevel.Debug, "Merge process output: {0}", e.Data);
        }

        private void MergeErrorHandler(object? sender, DataReceivedEventArgs e)
        {
            if (e.Data == null)
            {
                return;
            }

            Logger.Log(_logger, e.Data.Contains("error") ? LogLevel.Error : LogLevel.Warning, "Merge process error output: {0}", e.Data);
        }

        /// <summary>
        /// Records a new state and tells the receiver the old and new values. Setting the current
        /// state again does nothing, so no duplicate StateChanged is sent.
        /// </summary>
        private void SetState(JobState state)
        {
            if (state != _state)
            {
                JobState oldState = _state;
                _state = state;
                _notificationReceiver?.StateChanged(oldState, state);
            }
        }

        /// <summary>Cancels any transcode, merge or idle waiting state.</summary>
        void IMergeProvider.Cancel()
        {
            Cancel();
        }

        // Cancel. Try/catch in case the Transcode/Merge is done when the Cancel is ordered..
        private void Cancel()
        {
            // The flag is set before the kill so that code returning from the killed process sees
            // the cancel and stops. The finally block clears the field even if KillProcess throws,
            // but that exception still reaches the caller.
            _cancelled = true;

            try
            {
                _currentProcessRunning?.KillProcess();
            }
            finally
            {
                _currentProcessRunning = null;
            }
        }

        // Run ffprobe.
        private string? RunProbe(string arguments)
        {
            return RunProbe(arguments, out IProcess? process);
        }

        /// <summary>
        /// Returns what ProcessProbe.Run returns. The process is registered as current while it
        /// runs so that Cancel can kill it. The field is cleared in the finally block, and the out
        /// parameter receives the process whether Run returns or throws.
        /// </summary>
        private string? RunProbe(string arguments, out IProcess? executingProcess)
        {
            Logger.Log(_logger, LogLevel.Information, "Executing command: {0} {1}", _ffprobeCommand, arguments);

            ProcessProbe process = new ProcessProbe(_ffprobeCommand);
            try
            {
                _currentProcessRunning = process;

                return process.Run(arguments);
            }
            finally
            {
                executingProcess = process;
                _currentProcessRunning = null;
            }
        }

        // Run ffmpeg.
        private string? RunFFmpeg(string arguments)
        {
            return RunFFmpeg(arguments, out IProcess? process);
        }

        private string? RunFFmpeg(string arguments, out IProcess? executingProcess)
        {
            Logger.Log(_logger, LogLevel.Information, "Executing command: {0} {1}", _ffmpegCommand, arguments);

            ProcessFFmpegSynchronous process = new ProcessFFmpegSynchronous(_ffmpegCommand);
            try
            {
                _currentProcessRunning = process;

                return process.Run(arguments);
            }
            finally
            {
                executingProcess = process;
                _currentProcessRunning = null;
            }
        }

        private void RunFFmpeg(string arguments, DataReceivedEventHandler outputHandler, DataReceivedEventHandler errorHandler)
        {
            RunFFmpeg(arguments, outputHandler, errorHandler, out IProcess? process);
        }

        /// <summary>
        /// Used for transcode and merge; the handlers receive the process's output and error lines.
        /// As with RunProbe, the process is current only during Run. Exceptions from Run, such as
        /// MergeToolTimeOutException, pass to the caller after the field is cleared.
        /// </summary>
        private void RunFFmpeg(string arguments, DataReceivedEventHandler outputHandler, DataReceivedEventHandler errorHandler, out IProcess? executingProcess)
        {
            Logger.Log(_logger, LogLevel.Information, "Executing command: {0} {1}", _ffmpegCommand, arguments);

            ProcessFFmpegAsynchronous process = new ProcessFFmpegAsynchronous(_ffmpegCommand);

            try
            {
                _currentProcessRunning = process;
                
                process.Run(arguments, outputHandler, errorHandler);
            }
            finally
            {
                executingProcess = process;
                _currentProcessRunning = null;
            }
        }

        /// <summary>
        /// Sends a snapshot of the progress values; nothing is sent when no receiver is set.
        /// </summary>
        private void NotifyReceiver(TranscodeProgress progress)
        {
            _notificationReceiver?.TranscodeProgress(progress.SourceFile, progress.TotalCount, progress.CurrentIndex, progress.TotalProgress, progress.CurrentProgress);
        }

        /// <summary>
        /// Tracks percent progress for the current file and for the whole batch. Example with two
        /// files of 100 and 300 frames (TotalFrames 400): 60 processed frames of file 1 give
        /// CurrentProgress 60 and TotalProgress 15. Finishing file 1 gives 100 and 25 and adds 100
        /// to TotalProcessedFrames. Then 200 frames of file 2 give 67 and 75.
        /// </summary>
        private class TranscodeProgress
        {
            internal SourceFile SourceFile { get; set; }
            internal int TotalCount { get; set; }
            internal int CurrentIndex { get; set; }
            internal int TotalProgress { get; set; }
            internal int CurrentProgress { get; set; }
            internal long CurrentFrames { get; set; }
            internal long CurrentProcessedFrames { get; set; }
            internal long TotalFrames { get; set; }
            internal long TotalProcessedFrames { get; set; }

            internal TranscodeProgress(int totalCount, long totalFrames)
            {
                TotalCount = totalCount;
                TotalFrames = totalFrames;
            }

            /// <summary>
            /// Starts the next file. CurrentIndex is 1-based because it is incremented from 0
            /// before the first file. CurrentProgress resets so that the new file's percentage can
            /// rise again.
            /// </summary>
            internal void SetSource(Source source)
            {
                this.SourceFile = source.SourceFile;
                CurrentProgress = 0;
                CurrentIndex++;
                CurrentFrames = source.ProbeInfo.FrameCount;
            }

            /// <summary>
            /// Returns true only when the rounded percentage for the current file increases. This
            /// limits notifications to about one per percent and ignores repeated or lower frame
            /// counts. TotalProgress is recomputed only then, from the finished files plus this
            /// file's frames.
            /// </summary>
            internal bool UpdateProgress(long framesProcessed)
            {
                CurrentProcessedFrames = framesProcessed;
                int currentProgress = (int)Math.Round((double)CurrentProcessedFrames / CurrentFrames * 100);
                if (currentProgress > CurrentProgress)
                {
                    CurrentProgress = currentProgress;

                    long totalProcessedFrames = TotalProcessedFrames + CurrentProcessedFrames;
                    TotalProgress = (int)Math.Round((double)totalProcessedFrames / TotalFrames * 100);
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Forces the file to 100 percent, then adds its probed frame count to the finished
            /// total. The order matters: UpdateProgress adds TotalProcessedFrames to the current
            /// frames, so adding first would count this file twice.
            /// </summary>
            internal bool UpdateFileProcessedProgress()
            {
                bool changed = UpdateProgress(CurrentFrames);
                TotalProcessedFrames += CurrentFrames;
                return changed;
            }
        }

        #region IDisposable implementation

        /// <summary>
        /// Disposes only the process that is running now, if any. The _disposed flag makes repeated
        /// calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _currentProcessRunning?.Dispose();
                }

                _disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable implementation
    }
}
