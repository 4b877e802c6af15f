/*
 * Contract for a backend that merges source files into one target file using a temp folder and
 * options. It reports state and transcode progress to the receiver set through
 * SetNotificationReceiver, and it can be cancelled and disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using VideoOS.MediaMerger.MergeTool.Options;

namespace VideoOS.MediaMerger.MergeTool
{
    internal interface IMergeProvider : IDisposable
    {
        void SetNotificationReceiver(INotificationReceiver notificationReceiver);

        JobResult MergeMedia(IEnumerable<SourceFile> sourceFiles, TargetFile targetFile, DirectoryInfo tempFolder, IOptions options, ILogger logger = null);
        void Cancel();
    }
}
