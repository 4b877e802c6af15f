/*
 * Builds the ffmpeg arguments that join the segments named in a concat list file into one target
 * file without re-encoding. The internal BuildCommand creates the builder. The protected overload
 * then appends options in a fixed order: overwrite, log level, concat input, output format, stream
 * copy, progress pipe and target path. Options placed before the target path apply to the output,
 * so this order matters.
 */
using System.IO;
using System.Text;
using VideoOS.MediaMerger.MergeTool.Options;
using VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.Extensions;

namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.CommandBuilders;

internal class MergeCommandBuilder : CommandBuilder
{
    internal MergeCommandBuilder() { }

    private string GetMediaFormat(IOptions options)
    {
        // Any MediaFormat other than MP4, including values outside the enum, falls through to the
        // MKV case and yields matroska.
        switch (options.MediaFormat)
        {
            case MediaFormat.MP4:
                return "mp4"; // .MP4 file could also use matroska, but requires vp8 instead of av1

            default:
            case MediaFormat.MKV:
                return "matroska"; // matroska has better support for YUV 4:4:4

        }
    }

    /// <summary>
    /// -safe 0 lets the concat demuxer accept absolute paths in the list file.
    /// </summary>
    protected virtual void BuildConcatenation(StringBuilder builder, FileInfo mergeListFile) => builder.AddSpace().Append("-f concat -safe 0 -i \"" + mergeListFile.FullName + "\"");

    protected virtual void BuildMediaFormat(StringBuilder builder, IOptions options) => builder.AddSpace().Append("-f " + GetMediaFormat(options));

    protected virtual void BuildOutputCopy(StringBuilder builder) => builder.AddSpace().Append("-c copy");

    protected virtual void BuildCommand(StringBuilder builder, FileInfo targetFile, FileInfo mergeListFile, IOptions options)
    {
        BuildAlwaysOverwrite(builder);
        BuildLogLevel(builder);
        BuildConcatenation(builder, mergeListFile);
        BuildMediaFormat(builder, options);
        BuildOutputCopy(builder);
        BuildProgressPipe(builder);
        BuildTargetFile(builder, targetFile);
    }

    internal virtual string BuildCommand(FileInfo targetFile, FileInfo mergeListFile, IOptions options)
    {
        StringBuilder builder = new();
        BuildCommand(builder, targetFile, mergeListFile, options);

        return builder.ToString();
    }
}
