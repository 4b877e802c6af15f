/*
 * Adds the AV1 encoder options (preset, profile and constant rate factor), read from IOptionsAV1,
 * for the concrete AV1 encoder builders.
 */
using System;
using System.Text;
using VideoOS.MediaMerger.MergeTool.Options;
using VideoOS.MediaMerger.MergeTool.Options.AV1;
using VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.Extensions;

namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.CommandBuilders;

internal abstract class TranscodeCommandBuilderSoftwareAV1 : TranscodeCommandBuilderSoftware
{
    public TranscodeCommandBuilderSoftwareAV1() : base() { }

    protected virtual void BuildPreset(StringBuilder builder, IOptionsAV1 options) => builder.AddSpace().Append($"-preset {(int)options.Preset}"); // between 0-12

    /// <summary>
    /// The enum member's name is written in lower case as the profile value.
    /// </summary>
    protected virtual void BuildProfile(StringBuilder builder, IOptionsAV1 options) => builder.AddSpace().Append($"-profile:v " + options.Profile.ToString().ToLower()); // profile 1 height is 10-bit yuv444

    protected virtual void BuildConstantRateFactor(StringBuilder builder, IOptionsAV1 options) => builder.AddSpace().Append($"-crf {(int)options.ConstantRateFactor}"); // between 2-63
}
