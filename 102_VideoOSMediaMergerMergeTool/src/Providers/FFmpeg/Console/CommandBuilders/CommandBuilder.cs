/*
 * Base for the ffmpeg argument builders. Each virtual method appends one option to a shared
 * StringBuilder, with a leading space only when text already precedes it. Subclasses choose which
 * options to use and in what order.
 */
using System;
using System.IO;
using System.Text;
using VideoOS.MediaMerger.MergeTool.Options;
using VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.Extensions;

namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.CommandBuilders;

internal abstract class CommandBuilder
{
    protected CommandBuilder() { }

    protected virtual void BuildLogLevel(StringBuilder builder) => builder.AddSpace().Append("-loglevel level+warning");

    protected virtual void BuildAlwaysOverwrite(StringBuilder builder) => builder.AddSpace().Append("-y");

    protected virtual void BuildProgressPipe(StringBuilder builder) => builder.AddSpace().Append("-progress pipe:1");

    /// <summary>
    /// The absolute path is quoted so a path containing spaces stays a single argument.
    /// </summary>
    protected virtual void BuildTargetFile(StringBuilder builder, FileInfo targetFile) => builder.AddSpace().Append("\"" + targetFile.FullName + "\"");
}
