/*
 * Assembles the ffmpeg transcode command for the libsvtav1 encoder in the same order as the libaom
 * builder, but without -cpu-used.
 */
using System;
using System.IO;
using System.Text;
using VideoOS.MediaMerger.MergeTool.Options;
using VideoOS.MediaMerger.MergeTool.Options.AV1;
using VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.Extensions;

namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.CommandBuilders;

internal class TranscodeCommandBuilderSoftwareAV1LibsvtAV1 : TranscodeCommandBuilderSoftwareAV1
{
    public TranscodeCommandBuilderSoftwareAV1LibsvtAV1() : base() { }

    protected override void BuildCodec(StringBuilder builder, IOptions options) => builder.AddSpace().Append("-c:v libsvtav1");

    protected override void BuildCommand(StringBuilder builder, Source source, FileInfo targetFile, IOptions options, TranscodeFlags flags)
    {
        // Options lacking AV1 settings fall back to a default OptionsAV1 instead of failing.
        IOptionsAV1 optionsAV1 = options as IOptionsAV1 ?? new OptionsAV1();

        BuildAlwaysOverwrite(builder);
        BuildLogLevel(builder);
        BuildInput(builder, source.SourceFile.File);

        // Must come right after the first input so the silent source is input 1 for -map 1:a.
        BuildSilentAudioProvider(builder, source, options, flags);
        BuildProfile(builder, optionsAV1);
        BuildPreset(builder, optionsAV1);
        BuildConstantRateFactor(builder, optionsAV1);
        BuildFramesPerSecond(builder, options);
        BuildFilterGraph(builder, source, options, flags);
        BuildCodec(builder, options);

        BuildAudio(builder, source, options, flags);

        BuildVideoMapping(builder, source, options, flags);
        BuildAudioMapping(builder, source, options, flags);

        // Progress goes to standard output as key=value lines, which reach the output handler
        // given to the asynchronous process.
        BuildProgressPipe(builder);

        BuildTargetFile(builder, targetFile);
    }
}
