/*
 * Runs real merge jobs against the system ffmpeg and ffprobe. The constructor creates a temporary
 * work folder, links both tools into it under .exe names and points
 * GlobalConfiguration.FFmpegInstallFolder at them; Dispose deletes the whole folder. Test clips
 * are generated with ffmpeg's testsrc source, merged through JobManager.CreateJob and IJob.Run,
 * and the output is inspected with ffprobe. GlobalConfiguration is process-wide, so when the error
 * test repoints it, any later code in the same process reads the new folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using VideoOS.MediaMerger.MergeTool;
using VideoOS.MediaMerger.MergeTool.Options;
using VideoOS.MediaMerger.MergeTool.Options.H264;
using Xunit;

namespace VideoOS.MediaMerger.MergeTool.Tests
{
    /// <summary>
    /// Runs merge jobs as a caller does: JobManager.CreateJob with ffmpeg/ffprobe from the system
    /// (Debian's ffmpeg package), reached through links named ffmpeg.exe/ffprobe.exe.
    /// </summary>
    public class MergeJobTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so every test gets its own
        /// GUID-named folder.
        /// </summary>
        private readonly DirectoryInfo _work = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "mergetool-tests-" + Guid.NewGuid()));

        public MergeJobTests()
        {
            // The library runs "<folder>\ffmpeg.exe": links under that name inside the folder (Mono with
            // MONO_IOMAP) and beside it with the backslash in the name (Mono without it).
            var folder = _work.CreateSubdirectory("ffmpeg");
            foreach (string tool in new[] { "ffmpeg", "ffprobe" })
            {
                // which prints the tool's path followed by a newline, hence the Trim; Run fails
                // the test if the tool is not installed.
                string system = Run("which", tool).Trim();
                Run("ln", $"-s \"{system}\" \"{Path.Combine(folder.FullName, tool + ".exe")}\"");
                Run("ln", $"-s \"{system}\" \"{folder.FullName}\\{tool}.exe\"");
            }
            // This is set only after the links exist, so every job created afterwards finds the
            // tools through this folder.
            GlobalConfiguration.FFmpegInstallFolder = folder;
        }

        public void Dispose() => _work.Delete(true);

        private static string Run(string command, string arguments)
        {
            // Both output streams are redirected and read to the end before WaitForExit; a
            // non-zero exit code fails the test, with stderr in the message.
            var info = new ProcessStartInfo(command, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd();
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, command + " " + arguments + ": " + error);
                return output;
            }
        }

        private FileInfo MakeClip(string name, int seconds, string size)
        {
            var clip = new FileInfo(Path.Combine(_work.FullName, name));
            // Generates a clip of the given length from the testsrc pattern at 25 fps, encoded as
            // H.264 in yuv420p, so a 1-second clip has 25 frames; -y overwrites any earlier file.
            Run("ffmpeg", $"-y -loglevel error -f lavfi -i testsrc=duration={seconds}:size={size}:rate=25 -c:v libx264 -pix_fmt yuv420p \"{clip.FullName}\"");
            return clip;
        }

        private static IOptionsH264 CreateOptions()
        {
            // Starts from the H.264 defaults and sets libx264, a VGA box and padding;
            // DeleteTempFolderOnCleanup makes the job remove its temp folder, which the merge test
            // checks.
            var options = (IOptionsH264)Factory.CreateOptions(Codec.H264);
            options.EncodeLibrary = EncodeLibrary.Libx264;
            options.Resolution = new Resolution(ResolutionPreset.VGA);
            options.UsePadding = true;
            options.DeleteTempFolderOnCleanup = true;
            return options;
        }

        [Fact]
        public void MergeJob_TranscodesAndMergesTwoClipsIntoOnePaddedTarget()
        {
            // The two sizes differ, 320x240 and 640x360, so both clips must be scaled and padded
            // into the VGA box; lengths of 1 and 2 seconds give 25 and 50 frames.
            var sources = new[] { new SourceFile(MakeClip("a.mp4", 1, "320x240")), new SourceFile(MakeClip("b.mp4", 2, "640x360")) };
            // The test never creates the out folder; after the job has run, the merged file there
            // is probed.
            var target = new TargetFile(new FileInfo(Path.Combine(_work.FullName, "out", "merged.mkv")));
            var temp = new DirectoryInfo(Path.Combine(_work.FullName, "temp"));
            var states = new List<JobState>();
            var progress = new List<TranscodeProgressEventArgs>();

            JobResult result;
            using (IJob job = JobManager.CreateJob(sources, target, temp, CreateOptions()))
            {
                // Handlers are attached before Run so that every state change and progress event
                // is recorded.
                job.StateChanged += (s, e) => states.Add(e.PostState);
                job.TranscodeProgress += (s, e) => progress.Add(e);
                result = job.Run();
            }

            Assert.Equal(ResultCode.Completed, result.ResultCode);
            Assert.All(result.SourceFiles, source => Assert.Equal(FileStatus.Success, source.FileStatus));
            // The states are compared as one comma-joined string of enum names, which fixes both
            // which stages occur and their order.
            Assert.Equal("Preparing,Transcoding,Merging,Cleanup,Completed", string.Join(",", states));
            // CurrentIndex counts from 1: progress is reported for the first source, then the
            // second.
            Assert.Equal(new[] { 1, 2 }, progress.Select(p => p.CurrentIndex).Distinct());
            Assert.Equal(100, progress.Last().TotalProgress);
            Assert.False(Directory.Exists(temp.FullName));

            // Both clips scaled and padded to 640x480, 25 + 50 frames, 3 seconds.
            string probe = Run("ffprobe", $"-v error -count_packets -show_entries stream=width,height,nb_read_packets:format=duration -of default=nw=1 \"{target.File.FullName}\"");
            Assert.Contains("width=640", probe);
            Assert.Contains("height=480", probe);
            // -count_packets makes ffprobe count the packets it reads: 25 + 50 = 75 frames, and a
            // duration beginning with 3.0.
            Assert.Contains("nb_read_packets=75", probe);
            Assert.Contains("duration=3.0", probe);
        }

        [Fact]
        public void CreateJob_MarksMissingSourcesButRejectsUnwritableTargetAndMissingFFmpeg()
        {
            // The source file is never created, so CreateJob marks it FileNotFound instead of
            // throwing, and Run then finishes without producing output.
            var missing = new SourceFile(new FileInfo(Path.Combine(_work.FullName, "missing.mp4")));
            var target = new TargetFile(new FileInfo(Path.Combine(_work.FullName, "merged.mkv")));
            using (IJob job = JobManager.CreateJob(new[] { missing }, target, new DirectoryInfo(Path.Combine(_work.FullName, "temp")), CreateOptions()))
            {
                Assert.Equal(FileStatus.FileNotFound, missing.FileStatus);
                Assert.Equal(ResultCode.CompletedNoOutputGenerated, job.Run().ResultCode);
            }

            // A target inside a path whose folder is a file cannot be created.
            File.WriteAllText(Path.Combine(_work.FullName, "file"), "");
            // Because "file" is an ordinary file, merged.mkv cannot be placed under it; CreateJob
            // throws with OutputError and returns the same TargetFile instance.
            var unwritable = new TargetFile(new FileInfo(Path.Combine(_work.FullName, "file", "merged.mkv")));
            var error = Assert.Throws<MergeToolTargetFileException>(() => JobManager.CreateJob(new[] { missing }, unwritable, _work, CreateOptions()));
            Assert.Equal(ExceptionReason.OutputError, error.ExceptionReason);
            Assert.Same(unwritable, error.TargetFile);

            // An existing folder without ffmpeg makes CreateJob throw MergeToolException; this
            // also changes the shared GlobalConfiguration for the rest of the test.
            GlobalConfiguration.FFmpegInstallFolder = _work.CreateSubdirectory("empty");
            Assert.Throws<MergeToolException>(() => JobManager.CreateJob(new[] { missing }, target, _work, CreateOptions()));
        }
    }
}
