/*
 * Adds software-encoder pieces to the transcode base. The main piece is a filter graph that scales
 * each source to fit the target resolution and can pad it with black borders to the exact target
 * size.
 */
using System;
using System.Text;
using VideoOS.MediaMerger.MergeTool.Options;
using VideoOS.MediaMerger.MergeTool.Options.AV1;
using VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.Extensions;

namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.CommandBuilders;

internal abstract class TranscodeCommandBuilderSoftware : TranscodeCommandBuilder
{
    protected virtual void BuildHardwareAuto(StringBuilder builder) => builder.AddSpace().Append("-hwaccel auto");

    protected abstract void BuildCodec(StringBuilder builder, IOptions options);

    protected virtual void BuildCpuUsed(StringBuilder builder, IOptions options) => builder.AddSpace().Append("-cpu-used 8");

    protected virtual void BuildThreads(StringBuilder builder) => builder.AddSpace().Append("-threads 0");

    protected override void BuildFilterGraph(StringBuilder builder, Source source, IOptions options, TranscodeFlags flags)
    {
        builder.AddSpace().Append("-vf ");
        // Makes the target dimensions even first. This changes options.Resolution itself, which
        // the later clamping and padding read.
        ResolutionScaler.ValidateResolution(options.Resolution);

        var sourceResolution = ResolutionScaler.CalculateResolution(source, options);
        builder.Append($"scale={sourceResolution.Width}:{sourceResolution.Height}");

        if (options.UsePadding)
        {
            // Padding centres the image: a 1200x720 image in a 1280x720 target gives
            // pad=1280:720:40:0:black.
            int padWidth = (int)Math.Round((options.Resolution.Width - sourceResolution.Width) / 2.0);
            int padHeight = (int)Math.Round((options.Resolution.Height - sourceResolution.Height) / 2.0);
            // When the scaled size already equals the target, no pad filter is emitted.
            if (padWidth > 0 || padHeight > 0)
            {
                builder.Append($",pad={options.Resolution.Width}:{options.Resolution.Height}:{padWidth}:{padHeight}:black");
            }
        }
    }
}
