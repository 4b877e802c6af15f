/*
 * Base for the transcoding builders. It supplies the input, frame rate, stream mapping, silent
 * audio and audio encoding options, plus the internal BuildCommand that wraps the abstract ordered
 * assembly. When audio is enabled but the probe found no audio stream, a second input that
 * generates silence is added and mapped. As a result, the output gets a stereo AAC track at 44100
 * Hz whenever audio is not disabled.
 */
using System;
using System.IO;
using System.Text;
using VideoOS.MediaMerger.MergeTool.Options;
using VideoOS.MediaMerger.MergeTool.Options.AV1;
using VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.Extensions;

namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.CommandBuilders;

internal abstract class TranscodeCommandBuilder : CommandBuilder
{
    private const int DefaultSampleRate = 44100;

    protected virtual void BuildInput(StringBuilder builder, FileInfo sourceFile) => builder.AddSpace().Append("-i \"" + sourceFile.FullName + "\"");

    protected virtual void BuildFramesPerSecond(StringBuilder builder, IOptions options) => builder.AddSpace().Append($"-r {options.FramesPerSecond}");

    /// <summary>
    /// Maps by the probed absolute stream index of input 0, for example 0:1, because source files
    /// do not always put streams in predictable positions.
    /// </summary>
    protected virtual void BuildVideoMapping(StringBuilder builder, Source source, IOptions options, TranscodeFlags flags) => builder.AddSpace().Append($"-map 0:{source.ProbeInfo.VideoStreamIndex}");

    /// <summary>
    /// -map 1:a points at the anullsrc input, which exists only because BuildSilentAudioProvider
    /// adds it under the same two conditions. The two methods must stay in step.
    /// </summary>
    protected virtual void BuildAudioMapping(StringBuilder builder, Source source, IOptions options, TranscodeFlags flags)
    {
        if (!flags.HasFlag(TranscodeFlags.DisableAudio))
        {
            if (source.ProbeInfo.HasAudio)
                builder.AddSpace().Append($"-map 0:{source.ProbeInfo.AudioStreamIndex}"); // use mapping since not all source files have straight forward mappings
            else
                builder.AddSpace().Append("-map 1:a");
        }
    }

    protected virtual void BuildSilentAudioProvider(StringBuilder builder, Source source, IOptions options, TranscodeFlags flags)
    {
        // -shortest ends the output with the shortest stream, since the null audio source never
        // ends on its own.
        if (!flags.HasFlag(TranscodeFlags.DisableAudio) && !source.ProbeInfo.HasAudio)
            builder.AddSpace().Append($"-f lavfi -i anullsrc=cl=stereo:r={DefaultSampleRate} -shortest");
    }

    protected virtual void BuildAudio(StringBuilder builder, Source source, IOptions options, TranscodeFlags flags)
    {
        if (flags.HasFlag(TranscodeFlags.DisableAudio))
        {
            builder.AddSpace().Append("-an");
        }
        else
        {
            builder.AddSpace().Append($"-ar {DefaultSampleRate} -c:a aac -ac 2");
        }
    }

    /// <summary>
    /// Empty by default, so a builder that does not override it emits no video filter.
    /// </summary>
    protected virtual void BuildFilterGraph(StringBuilder builder, Source source, IOptions options, TranscodeFlags flags) { }

    protected abstract void BuildCommand(StringBuilder builder, Source source, FileInfo targetFile, IOptions options, TranscodeFlags flags);

    internal virtual string BuildCommand(Source source, FileInfo targetFile, IOptions options, TranscodeFlags flags = TranscodeFlags.None)
    {
        StringBuilder builder = new();
        BuildCommand(builder, source, targetFile, options, flags);

        return builder.ToString();
    }
}
