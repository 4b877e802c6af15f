/*
 * Assembles the full ffmpeg transcode command for the libaom-av1 encoder, adding -cpu-used 8. The
 * input and optional silent source come first, then encoder and filter options, audio settings,
 * explicit stream maps, progress output and finally the target path.
 */
using System;
using System.IO;
using System.Text;
using VideoOS.MediaMerger.MergeTool.Options;
using VideoOS.MediaMerger.MergeTool.Options.AV1;
using VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.Extensions;

namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.CommandBuilders;

internal class TranscodeCommandBuilderSoftwareAV1LibaomAV1 : TranscodeCommandBuilderSoftwareAV1
{
    public TranscodeCommandBuilderSoftwareAV1LibaomAV1() : base() { }

    protected override void BuildCodec(StringBuilder builder, IOptions options) => builder.AddSpace().Append("-c:v libaom-av1");

    protected override void BuildCommand(StringBuilder builder, Source source, FileInfo targetFile, IOptions options, TranscodeFlags flags)
    {
        // Options that are not IOptionsAV1 fall back to a new OptionsAV1, so the AV1 settings take
        // its defaults instead of failing.
        IOptionsAV1 optionsAV1 = options as IOptionsAV1 ?? new OptionsAV1();

        BuildAlwaysOverwrite(builder);
        BuildLogLevel(builder);
        BuildInput(builder, source.SourceFile.File);

        // Must follow the first -i so the silent source becomes input 1, which matches -map 1:a.
        BuildSilentAudioProvider(builder, source, options, flags);
        BuildProfile(builder, optionsAV1);
        BuildPreset(builder, optionsAV1);
        BuildConstantRateFactor(builder, optionsAV1);
        BuildFramesPerSecond(builder, options);
        BuildFilterGraph(builder, source, options, flags);
        BuildCodec(builder, options);
        BuildCpuUsed(builder, options);

        BuildAudio(builder, source, options, flags);

        BuildVideoMapping(builder, source, options, flags);
        BuildAudioMapping(builder, source, options, flags);

        BuildProgressPipe(builder);

        BuildTargetFile(builder, targetFile);
    }
}
