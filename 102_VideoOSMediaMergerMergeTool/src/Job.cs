/*
 * Wraps one merge request. The constructor stores the inputs, registers the job as the provider's
 * notification receiver, and validates files before any run. Run and Cancel forward to the
 * provider. Provider callbacks are raised again as StateChanged and TranscodeProgress events, with
 * this job as the sender. Disposing the job disposes the provider.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Options = VideoOS.MediaMerger.MergeTool.Options;

namespace VideoOS.MediaMerger.MergeTool
{
    /// <summary>
    /// Implementation of Job abstraction
    /// </summary>
    internal class Job : IJob, INotificationReceiver
    {
        private readonly ILogger _logger;

        private IEnumerable<SourceFile> _sourceFiles;

        private TargetFile _targetFile;

        private DirectoryInfo _tempFolder;

        private Options.IOptions _options;

        private IMergeProvider _mergeProvider;

        public Job(IEnumerable<SourceFile> sourceFiles, TargetFile targetFile, DirectoryInfo tempFolder, Options.IOptions options, IMergeProvider mergeProvider, ILogger logger = null)
        {
            _logger = logger;
            _sourceFiles = sourceFiles;
            _targetFile = targetFile;
            _tempFolder = tempFolder;
            _options = options;

            _mergeProvider = mergeProvider;
            // Registration comes before validation, so the provider already points at this job
            // even if the constructor then throws.
            _mergeProvider.SetNotificationReceiver(this);

            // Validation runs in the constructor, so a job with an unusable target or temp folder
            // is never handed back to the caller.
            ValidateIoFiles();

            _logger?.LogDebug("Merge Tool initialized {0} ", mergeProvider);
        }

        /// <summary>
        /// A bad source does not throw: its FileStatus is set and the loop moves on. A target or
        /// temp folder problem aborts with MergeToolTargetFileException.
        /// </summary>
        private void ValidateIoFiles()
        {
            foreach (var sf in _sourceFiles)
            {
                // Refresh makes Exists reflect the disk now, not the state cached when the
                // FileInfo was first read.
                sf.File.Refresh();
                if (!sf.File.Exists)
                {
                    _logger?.LogError("SourceFile was not found: {0}", sf.File.FullName);
                    sf.FileStatus = FileStatus.FileNotFound;
                    //no more work on this sf
                    continue;
                }

                try
                {
                    // Opening read-only catches files that exist but cannot be read; the exception
                    // itself is discarded.
                    FileSystemValidator.ValidateSourceFile(sf.File);
                }
                catch (Exception)
                {
                    _logger?.LogError("SourceFile was not accessible: {0}", sf.File.FullName);
                    sf.FileStatus = FileStatus.FileNotAccessible;
                }
            }

            try
            {
                // The target is checked before the temp folder, so a target failure leaves a
                // missing temp folder uncreated.
                FileSystemValidator.ValidateTargetFile(_targetFile.File);
                FileSystemValidator.ValidateTempFolder(_tempFolder);
            }
            catch (Exception ex)
            {
                _logger?.LogError("Output Target Error {0}, {1}", _tempFolder, _targetFile.File.Name);
                // The original exception becomes the inner exception; the reason here is always
                // OutputError.
                throw new MergeToolTargetFileException("Output Target Error", ExceptionReason.OutputError, _targetFile, ex);
            }
        }

        /// <summary>
        /// Identifies this job uniquely
        /// </summary>
        private readonly Guid _id = Guid.NewGuid();

        /// <summary>
        /// Guid for this instance
        /// </summary>
        public Guid Id => _id;

        /// <summary>
        /// Implementation for IJob's StateChange event
        /// </summary>
        public event EventHandler<StateChangedEventArgs> StateChanged;

        /// <summary>
        /// Implementation for IJob's TranscodeProgress event
        /// </summary>
        public event EventHandler<TranscodeProgressEventArgs> TranscodeProgress;

        public JobResult Run()
        {
            // The provider gets the same source objects whose FileStatus was set during
            // validation, so it sees any FileNotFound or FileNotAccessible markings.
            return _mergeProvider.MergeMedia(_sourceFiles, _targetFile, _tempFolder, _options, _logger);
        }

        public void Cancel()
        {
            _mergeProvider.Cancel();
        }

        void INotificationReceiver.TranscodeProgress(SourceFile sourceFile, int totalCount, int currentIndex, int totalProgress, int currentProgress)
        {
            // With no subscribers, the null-conditional call skips building the event args.
            TranscodeProgress?.Invoke(this, new TranscodeProgressEventArgs(sourceFile, totalCount, currentIndex, totalProgress, currentProgress));
        }

        void INotificationReceiver.StateChanged(JobState preState, JobState postState)
        {
            StateChanged?.Invoke(this, new StateChangedEventArgs(preState, postState));
        }

        #region IDisposable Support
        private bool _disposed = false;

        /// <summary>
        /// The _disposed flag ensures repeated Dispose calls dispose the provider only once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _mergeProvider.Dispose();
                }

                _disposed = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
