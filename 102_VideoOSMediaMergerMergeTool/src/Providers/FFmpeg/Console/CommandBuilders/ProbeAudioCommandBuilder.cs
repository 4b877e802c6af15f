/*
 * Builds ffprobe arguments that print the requested entries of every audio stream as CSV at the
 * error-only log level. ProbeFlags are accepted but ignored.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

using VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.Extensions;

namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.CommandBuilders;

internal class ProbeAudioCommandBuilder : ProbeCommandBuilder
{
    internal ProbeAudioCommandBuilder() { }

    protected override void BuildSelectStream(StringBuilder builder) => builder.AddSpace().Append("-select_streams a");

    protected override void BuildCommand(StringBuilder builder, FileInfo file, IEnumerable<string> columns, ProbeFlags flags)
    {
        BuildLogLevel(builder);
        // NO way of counting packages for audio
        BuildSelectStream(builder);
        BuildColumns(builder, columns);
        BuildOutputFormat(builder);

        BuildTargetFile(builder, file);
    }
}
