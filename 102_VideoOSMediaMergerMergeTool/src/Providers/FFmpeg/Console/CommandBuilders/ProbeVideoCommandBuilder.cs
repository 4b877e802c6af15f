/*
 * Builds ffprobe arguments that list the requested entries of every video stream as CSV, one line
 * per stream. When CountPackages is set, it adds -count_packets so packet totals are counted by
 * reading the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.Extensions;

namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.CommandBuilders;

internal class ProbeVideoCommandBuilder : ProbeCommandBuilder
{
    internal ProbeVideoCommandBuilder() { }

    /// <summary>
    /// No index is given, so every video stream is reported, unlike the single stream selected by
    /// the frame-count builder.
    /// </summary>
    protected override void BuildSelectStream(StringBuilder builder) => builder.AddSpace().Append("-select_streams v");

    protected override void BuildFlags(StringBuilder builder, ProbeFlags flags)
    {
        if (flags.HasFlag(ProbeFlags.CountPackages)) builder.AddSpace().Append("-count_packets");
    }

    protected override void BuildCommand(StringBuilder builder, FileInfo file, IEnumerable<string> columns, ProbeFlags flags)
    {
        BuildLogLevel(builder);
        BuildSelectStream(builder);
        BuildFlags(builder, flags);
        BuildColumns(builder, columns);
        BuildOutputFormat(builder);

        BuildTargetFile(builder, file);
    }
}
