/*
 * Computes the scaled frame size for a source by changing one Resolution in place. It starts from
 * the probed size, corrects for non-square pixels, fits the result inside the target while keeping
 * proportions, rounds odd sides up to even, then clamps to the target.
 */
using System;
using VideoOS.MediaMerger.MergeTool.Options;

namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.CommandBuilders;

internal static class ResolutionScaler
{
    private static void ApplySampleAspectRatio(ProbeInfo probeInfo, IOptions options, Resolution resolution)
    {
        // A sample aspect ratio of 4/3 on 720x576 widens it to 960x576. A ratio below 1 enlarges
        // the height instead.
        if (probeInfo.SampleAspectRatio > 1)
        {
            resolution.Width = (int)Math.Round(resolution.Width * probeInfo.SampleAspectRatio);
        }
        else if (probeInfo.SampleAspectRatio < 1)
        {
            resolution.Height = (int)Math.Round(resolution.Height / probeInfo.SampleAspectRatio);
        }
    }

    private static void ApplyScaling(IOptions options, Resolution resolution)
    {
        double factorWidth = (double)options.Resolution.Width / resolution.Width;
        double factorHeight = (double)options.Resolution.Height / resolution.Height;
        // The smaller factor keeps both sides inside the target. For 960x576 into 1280x720 the
        // factors are 1.333 and 1.25, so 1.25 gives 1200x720.
        double factor = factorWidth < factorHeight ? factorWidth : factorHeight;

        // Downscaling is always applied, while upscaling happens only when PreventUpscale is
        // false.
        if (factor < 1 || !options.PreventUpscale)
        {
            resolution.Height = (int)Math.Round(resolution.Height * factor);
            resolution.Width = (int)Math.Round(resolution.Width * factor);
        }
    }

    private static void ValidateSize(IOptions options, Resolution resolution)
    {
        if (resolution.Width > options.Resolution.Width) resolution.Width = options.Resolution.Width;
        if (resolution.Height > options.Resolution.Height) resolution.Height = options.Resolution.Height;
    }

    internal static void ValidateResolution(Resolution resolution)
    {
        if (resolution.Width % 2 != 0) resolution.Width++;
        if (resolution.Height % 2 != 0) resolution.Height++;
    }

    internal static Resolution CalculateResolution(ProbeInfo probeInfo, IOptions options)
    {
        Resolution result = new() { Width = probeInfo.Width, Height = probeInfo.Height };

        ApplySampleAspectRatio(probeInfo, options, result);
        ApplyScaling(options, result);
        ValidateResolution(result);
        ValidateSize(options, result);

        return result;
    }

    internal static Resolution CalculateResolution(Source source, IOptions options)
    {
        return CalculateResolution(source.ProbeInfo, options);
    }
}
