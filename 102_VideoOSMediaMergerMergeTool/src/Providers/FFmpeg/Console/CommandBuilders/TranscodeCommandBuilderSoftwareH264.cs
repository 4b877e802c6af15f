/*
 * Shared H.264 argument steps for the software ffmpeg builders. Each step appends one option,
 * preceded by a space, built from IOptionsH264 values.
 */
using System.Text;
using VideoOS.MediaMerger.MergeTool.Options;
using VideoOS.MediaMerger.MergeTool.Options.H264;
using VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.Extensions;

namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.CommandBuilders
{
    internal abstract class TranscodeCommandBuilderSoftwareH264 : TranscodeCommandBuilderSoftware
    {
        protected virtual void BuildPreset(StringBuilder builder, IOptionsH264 options)
        {
            // The enum name is lowercased, so Preset.Veryslow becomes "-preset veryslow".
            builder.AddSpace().Append($"-preset {options.Preset.ToString().ToLower()}");    
        }

        protected virtual void BuildProfile(StringBuilder builder, IOptionsH264 options)
        {
            builder.AddSpace().Append($"-profile:v {options.Profile.ToString().ToLower()}");
        }
        
        protected virtual void BuildConstantRateFactor(StringBuilder builder, IOptionsH264 options)
        {
            // Writes the enum's underlying integer value, not its name, after -crf.
            builder.AddSpace().Append($"-crf {(int)options.ConstantRateFactor}");
        }
    }
}
