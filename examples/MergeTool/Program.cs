// Example caller of VideoOS.MediaMerger.MergeTool (part 102): makes two short test clips with
// ffmpeg, merges them through JobManager.CreateJob / IJob.Run and checks the result with ffprobe.
// Usage: mono MergeTool.exe [work folder] [folder holding ffmpeg.exe and ffprobe.exe]
using System;
using System.Diagnostics;
using System.IO;
using VideoOS.MediaMerger.MergeTool;
using VideoOS.MediaMerger.MergeTool.Options;
using VideoOS.MediaMerger.MergeTool.Options.H264;

internal static class Program
{
    /// <summary>
    /// Logger handed to the job. Debug entries are dropped. The other levels are formatted with
    /// string.Format and written to standard output with a level prefix.
    /// </summary>
    private class ConsoleLogger : ILogger
    {
        public LogLevel LogLevel => LogLevel.Information;
        public void LogDebug(string entry, params object[] args) { }
        public void LogInformation(string entry, params object[] args) => Console.WriteLine("info: " + string.Format(entry, args));
        public void LogWarning(string entry, params object[] args) => Console.WriteLine("warn: " + string.Format(entry, args));
        public void LogError(string entry, params object[] args) => Console.WriteLine("error: " + string.Format(entry, args));
    }

    /// <summary>
    /// Runs a program without a shell and returns its standard output. A non-zero exit code throws,
    /// and the message carries the program's standard error text.
    /// </summary>
    internal static string Run(string command, string arguments)
    {
        var info = new ProcessStartInfo(command, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
        using (var process = Process.Start(info))
        {
            string output = process.StandardOutput.ReadToEnd();
            string error = process.StandardError.ReadToEnd();
            // The exit code is checked only after both streams have been read to the end and the
            // process has exited.
            process.WaitForExit();
            if (process.ExitCode != 0) throw new Exception(command + " " + arguments + " failed: " + error);
            return output;
        }
    }

    /// <summary>
    /// The library runs "<folder>\ffmpeg.exe" and "<folder>\ffprobe.exe". On Linux this makes a folder
    /// of links to the system's ffmpeg and ffprobe under those names; the same links are made beside
    /// the folder under the backslash names, for Mono runs without MONO_IOMAP.
    /// </summary>
    internal static DirectoryInfo LinkFFmpegFolder(DirectoryInfo work)
    {
        var folder = work.CreateSubdirectory("ffmpeg");
        foreach (string tool in new[] { "ffmpeg", "ffprobe" })
        {
            // The output of which ends in a newline, and Trim removes it before the path goes into
            // ln.
            string system = Run("which", tool).Trim();
            // -f replaces an existing link, so a second run over the same work folder does not
            // fail.
            Run("ln", $"-sf \"{system}\" \"{Path.Combine(folder.FullName, tool + ".exe")}\"");
            Run("ln", $"-sf \"{system}\" \"{folder.FullName}\\{tool}.exe\"");
        }
        return folder;
    }

    /// <summary>
    /// Makes a clip of an ffmpeg test pattern at 25 frames per second, encoded as H.264 in yuv420p.
    /// For example, 1 second at 320x240 gives 25 frames. -y overwrites an earlier clip of the same
    /// name.
    /// </summary>
    internal static FileInfo MakeClip(DirectoryInfo work, string name, int seconds, string size)
    {
        var clip = new FileInfo(Path.Combine(work.FullName, name));
        Run("ffmpeg", $"-y -loglevel error -f lavfi -i testsrc=duration={seconds}:size={size}:rate=25 -c:v libx264 -pix_fmt yuv420p \"{clip.FullName}\"");
        return clip;
    }

    private static int Main(string[] args)
    {
        // Without arguments the work folder is mergetool-example under the system temp folder.
        // Create does nothing if the folder already exists.
        var work = new DirectoryInfo(args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "mergetool-example"));
        work.Create();
        // A second argument names a folder that already holds ffmpeg.exe and ffprobe.exe. Without
        // it, links to the system tools are made under the work folder.
        GlobalConfiguration.FFmpegInstallFolder = args.Length > 1 ? new DirectoryInfo(args[1]) : LinkFFmpegFolder(work);

        // The two sources differ in length and size (1 s at 320x240, 2 s at 640x360), and both go
        // to the one VGA resolution set below.
        var sources = new[]
        {
            new SourceFile(MakeClip(work, "clip1.mp4", 1, "320x240")),
            new SourceFile(MakeClip(work, "clip2.mp4", 2, "640x360")),
        };
        var target = new TargetFile(new FileInfo(Path.Combine(work.FullName, "merged.mkv")));

        // The cast throws if the options the factory returns for H.264 do not implement
        // IOptionsH264.
        var options = (IOptionsH264)Factory.CreateOptions(Codec.H264);
        options.EncodeLibrary = EncodeLibrary.Libx264; // Debian's ffmpeg has no libopenh264 encoder
        options.Resolution = new Resolution(ResolutionPreset.VGA);
        options.UsePadding = true;
        options.DeleteTempFolderOnCleanup = true;

        // The job's temp folder sits under the work folder. The using block disposes the job after
        // Run has returned and the source statuses are printed.
        using (IJob job = JobManager.CreateJob(sources, target, new DirectoryInfo(Path.Combine(work.FullName, "temp")), options, new ConsoleLogger()))
        {
            job.StateChanged += (s, e) => Console.WriteLine($"state: {e.PreState} -> {e.PostState}");
            job.TranscodeProgress += (s, e) => Console.WriteLine($"progress: file {e.CurrentIndex}/{e.TotalCount} {e.SourceFile.File.Name} {e.CurrentProgress}%, total {e.TotalProgress}%");

            JobResult result = job.Run();
            Console.WriteLine("result: " + result.ResultCode);
            foreach (SourceFile source in result.SourceFiles)
                Console.WriteLine($"source: {source.File.Name} {source.FileStatus}");
        }

        Console.WriteLine("ffprobe " + target.File.FullName + ":");
        // Lists each stream's type, codec, size and counted packets, and the file's duration, in
        // compact form. Run throws if ffprobe fails, for example when the merged file is missing.
        Console.Write(Run("ffprobe", $"-v error -count_packets -show_entries stream=codec_type,codec_name,width,height,nb_read_packets:format=duration -of compact \"{target.File.FullName}\""));
        return 0;
    }
}
