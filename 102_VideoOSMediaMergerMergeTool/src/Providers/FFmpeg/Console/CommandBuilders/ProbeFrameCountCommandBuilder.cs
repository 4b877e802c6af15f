/*
 * Builds ffprobe arguments that query one video stream, chosen by its position among the video
 * streams, as CSV. When CountPackages is set, it adds -count_packets so ffprobe reads the stream
 * to count its packets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.Extensions;

namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.CommandBuilders;

internal class ProbeFrameCountCommandBuilder : ProbeCommandBuilder
{
    private int _streamIndex;

    internal ProbeFrameCountCommandBuilder(int streamIndex) => _streamIndex = streamIndex;

    /// <summary>
    /// A streamIndex of 1 appends -select_streams v:1, which is the second video stream and not
    /// absolute stream 1.
    /// </summary>
    protected override void BuildSelectStream(StringBuilder builder) => builder.AddSpace().Append(string.Format($"-select_streams v:{_streamIndex}"));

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
