/*
 * Template for the ffprobe argument builders. The internal BuildCommand allocates a StringBuilder
 * and passes it to the abstract overload, which each subclass fills in its own order from the
 * pieces defined here. Subclasses must supply stream selection. Flags emit nothing unless a
 * subclass overrides BuildFlags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.Extensions;

namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.CommandBuilders;

internal abstract class ProbeCommandBuilder : CommandBuilder
{
    protected abstract void BuildSelectStream(StringBuilder builder);

    protected override void BuildLogLevel(StringBuilder builder) => builder.AddSpace().Append("-loglevel level+error");

    protected virtual void BuildOutputFormat(StringBuilder builder) => builder.AddSpace().Append("-of csv=p=0");

    protected virtual void BuildFlags(StringBuilder builder, ProbeFlags flags) { }

    protected virtual void BuildColumns(StringBuilder builder, IEnumerable<string> columns)
    {
        builder.AddSpace().Append("-show_entries stream");
        // With no columns, -show_entries stream prints every stream field. Otherwise the columns
        // are comma-joined, so ["width","height"] gives -show_entries stream=width,height.
        if (columns.Any()) builder.Append("=" + string.Join(",", columns));
    }

    protected abstract void BuildCommand(StringBuilder builder, FileInfo file, IEnumerable<string> columns, ProbeFlags flags);

    internal virtual string BuildCommand(FileInfo file, IEnumerable<string> columns, ProbeFlags flags = ProbeFlags.None)
    {
        StringBuilder builder = new();
        BuildCommand(builder, file, columns, flags);

        return builder.ToString();
    }
}
