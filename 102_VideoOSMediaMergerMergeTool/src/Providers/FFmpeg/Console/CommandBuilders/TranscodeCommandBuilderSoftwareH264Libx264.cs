/*
 * Builds an ffmpeg command line that transcodes one source to H.264 with libx264, taking the
 * profile, preset and constant rate factor directly from the options. BuildCommand appends the
 * arguments in a fixed order through the shared base steps and ends with the progress pipe and the
 * target file.
 */
using System.IO;
using System.Text;
using VideoOS.MediaMerger.MergeTool.Options;
using VideoOS.MediaMerger.MergeTool.Options.H264;
using VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.Extensions;

namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.CommandBuilders
{
    internal class TranscodeCommandBuilderSoftwareH264Libx264 : TranscodeCommandBuilderSoftwareH264
    {
        protected override void BuildCodec(StringBuilder builder, IOptions options)
        {
            builder.AddSpace().Append("-c:v libx264");
        }
        
        protected override void BuildCommand(StringBuilder builder, Source source, FileInfo targetFile, IOptions options, TranscodeFlags flags)
        {
            // Options that are not IOptionsH264 are replaced by a new OptionsH264, which gives the
            // Main profile, the Medium preset and CRF23 for the H.264-specific arguments.
            var optionsH264 = options as IOptionsH264 ?? new OptionsH264();
            
            BuildAlwaysOverwrite(builder);
            BuildLogLevel(builder);
            BuildInput(builder, source.SourceFile.File);
            BuildSilentAudioProvider(builder, source, options, flags);
            BuildProfile(builder, optionsH264);
            // Unlike the libopenh264 builder, this one sets quality through -preset and -crf
            // rather than a computed bitrate, and it adds no thread-count step.
            BuildPreset(builder, optionsH264);
            BuildConstantRateFactor(builder, optionsH264);
            BuildFramesPerSecond(builder, options);
            BuildFilterGraph(builder, source, options, flags);
            BuildCodec(builder, options);
            BuildAudio(builder, source, options, flags);
            BuildVideoMapping(builder, source, options, flags);
            BuildAudioMapping(builder, source, options, flags);
            BuildProgressPipe(builder);
            BuildTargetFile(builder, targetFile);
        }
    }
}
