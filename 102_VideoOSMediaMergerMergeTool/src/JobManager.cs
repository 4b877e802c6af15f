/*
 * Builds jobs that always use the FFmpeg console merge provider. That provider takes
 * GlobalConfiguration.FFmpegInstallFolder as read at call time, so the folder must be set before
 * CreateJob to take effect. The same logger goes to both provider and job.
 */
using System.Collections.Generic;
using System.IO;
using VideoOS.MediaMerger.MergeTool.Options;
using FFmpegConsoleProvider = VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console;

namespace VideoOS.MediaMerger.MergeTool
{
    /// <summary>
    /// Job creation factory
    /// </summary>
    public static class JobManager
    {
        public static IJob CreateJob(IEnumerable<SourceFile> sourceFiles, TargetFile targetFile, DirectoryInfo tempFolder, IOptions options, ILogger logger = null)
        {
            return new Job(sourceFiles, targetFile, tempFolder, options, new FFmpegConsoleProvider.MergeProvider(GlobalConfiguration.FFmpegInstallFolder, logger), logger);
        }
    }
}
