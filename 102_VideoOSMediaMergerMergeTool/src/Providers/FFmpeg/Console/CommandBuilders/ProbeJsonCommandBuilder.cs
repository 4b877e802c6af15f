/*
 * Builds ffprobe arguments that report the requested entries of the first video stream as JSON
 * rather than CSV, by overriding the output format. ProbeFlags are accepted but never applied.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.Extensions;

namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.CommandBuilders;

internal class ProbeJsonCommandBuilder : ProbeCommandBuilder
{
    internal ProbeJsonCommandBuilder() { }

    /// <summary>
    /// v:0 fixes the query to the first video stream, however many video streams the file holds.
    /// </summary>
    protected override void BuildSelectStream(StringBuilder builder) => builder.AddSpace().Append("-select_streams v:0");

    protected override void BuildOutputFormat(StringBuilder builder) => builder.AddSpace().Append("-of json");

    protected override void BuildCommand(StringBuilder builder, FileInfo file, IEnumerable<string> columns, ProbeFlags flags)
    {
        // NO way of counting packages as json
        BuildLogLevel(builder);
        BuildSelectStream(builder);
        BuildColumns(builder, columns);
        BuildOutputFormat(builder);

        BuildTargetFile(builder, file);
    }
}
