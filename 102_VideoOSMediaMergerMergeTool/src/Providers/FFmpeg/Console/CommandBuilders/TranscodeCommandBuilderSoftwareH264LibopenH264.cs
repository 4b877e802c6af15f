/*
 * Builds an ffmpeg command line that transcodes one source to H.264 through libopenh264, setting
 * quality by a computed bitrate instead of by -crf or -preset. BuildCommand appends the arguments
 * in a fixed order, reusing shared steps from the base builders and adding its own codec and
 * bitrate parts. The bitrate comes from a table keyed by the selected ConstantRateFactor. It is
 * scaled by the output area and frame rate, each divided by a 3840x2160 at 30 fps reference, then
 * cut to 90 percent and turned into kilobits.
 */
using System;
using System.IO;
using System.Text;
using VideoOS.MediaMerger.MergeTool.Options;
using VideoOS.MediaMerger.MergeTool.Options.H264;
using VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.Extensions;

namespace VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.CommandBuilders
{
    internal class TranscodeCommandBuilderSoftwareH264LibopenH264 : TranscodeCommandBuilderSoftwareH264
    {
        /// <summary>
        /// Rows run from CRF1 to CRF51 in order, so index 22 is the CRF23 row used as the fallback
        /// below. CalculateBitrate scales each Bitrate and then divides it by 1000 to get the
        /// kilobit value.
        /// </summary>
        private static Mapping[] _mappings = new Mapping[]
        {
            new Mapping(ConstantRateFactor.CRF1, 325066708),
            new Mapping(ConstantRateFactor.CRF2, 298699432),
            new Mapping(ConstantRateFactor.CRF3, 272546249),
            new Mapping(ConstantRateFactor.CRF4, 247123817),
            new Mapping(ConstantRateFactor.CRF5, 222922668),
            new Mapping(ConstantRateFactor.CRF6, 200378831),
            new Mapping(ConstantRateFactor.CRF7, 179724803),
            new Mapping(ConstantRateFactor.CRF8, 161076102),
            new Mapping(ConstantRateFactor.CRF9, 144364319),
            new Mapping(ConstantRateFactor.CRF10, 129324775),
            new Mapping(ConstantRateFactor.CRF11, 115803801),
            new Mapping(ConstantRateFactor.CRF12, 103628707),
            new Mapping(ConstantRateFactor.CRF13, 92585421),
            new Mapping(ConstantRateFactor.CRF14, 82492856),
            new Mapping(ConstantRateFactor.CRF15, 73227013),
            new Mapping(ConstantRateFactor.CRF16, 64777904),
            new Mapping(ConstantRateFactor.CRF17, 57173012),
            new Mapping(ConstantRateFactor.CRF18, 50324703),
            new Mapping(ConstantRateFactor.CRF19, 44136669),
            new Mapping(ConstantRateFactor.CRF20, 38558749),
            new Mapping(ConstantRateFactor.CRF21, 33579438),
            new Mapping(ConstantRateFactor.CRF22, 29139763),
            new Mapping(ConstantRateFactor.CRF23, 25155751),
            new Mapping(ConstantRateFactor.CRF24, 21591043),
            new Mapping(ConstantRateFactor.CRF25, 18400396),
            new Mapping(ConstantRateFactor.CRF26, 15578295),
            new Mapping(ConstantRateFactor.CRF27, 13120219),
            new Mapping(ConstantRateFactor.CRF28, 11016031),
            new Mapping(ConstantRateFactor.CRF29, 9228021),
            new Mapping(ConstantRateFactor.CRF30, 7743863),
            new Mapping(ConstantRateFactor.CRF31, 6525922),
            new Mapping(ConstantRateFactor.CRF32, 5530674),
            new Mapping(ConstantRateFactor.CRF33, 4721666),
            new Mapping(ConstantRateFactor.CRF34, 4057574),
            new Mapping(ConstantRateFactor.CRF35, 3507051),
            new Mapping(ConstantRateFactor.CRF36, 3057936),
            new Mapping(ConstantRateFactor.CRF37, 2690824),
            new Mapping(ConstantRateFactor.CRF38, 2389386),
            new Mapping(ConstantRateFactor.CRF39, 2142317),
            new Mapping(ConstantRateFactor.CRF40, 1941660),
            new Mapping(ConstantRateFactor.CRF41, 1777213),
            new Mapping(ConstantRateFactor.CRF42, 1641983),
            new Mapping(ConstantRateFactor.CRF43, 1527142),
            new Mapping(ConstantRateFactor.CRF44, 1420925),
            new Mapping(ConstantRateFactor.CRF45, 1318899),
            new Mapping(ConstantRateFactor.CRF46, 1215777),
            new Mapping(ConstantRateFactor.CRF47, 1127081),
            new Mapping(ConstantRateFactor.CRF48, 1052101),
            new Mapping(ConstantRateFactor.CRF49, 983053),
            new Mapping(ConstantRateFactor.CRF50, 920272),
            new Mapping(ConstantRateFactor.CRF51, 869993),
        };

        /// <summary>
        /// Divisor for the output pixel count; a scaled 3840x2160 output gives an area ratio of
        /// exactly 1.
        /// </summary>
        private const int _mappingArea = 3840 * 2160;
        /// <summary>
        /// Divisor for options.FramesPerSecond; 30 fps gives a frame-rate ratio of 1, and 15 fps
        /// gives 0.5.
        /// </summary>
        private const int _mappingFramesPerSecond = 30;
        
        protected override void BuildCodec(StringBuilder builder, IOptions options)
        {
            builder.AddSpace().Append("-c:v libopenh264");
        }
        
        /// <summary>
        /// Writes -b:v and -maxrate:v in kilobits, with maxrate 20 percent above the target,
        /// followed by -allow_skip_frames 1.
        /// </summary>
        protected void BuildBitRate(StringBuilder builder, Source source, IOptionsH264 options)
        {
            var bitrate = CalculateBitrate(source, options);
            var maxBitrate = CalculateMaxBitrate(bitrate);
            
            builder.AddSpace().Append($"-b:v {bitrate}k -maxrate:v {maxBitrate}k -allow_skip_frames 1");
        }
        
        /// <summary>
        /// Scales the row's bitrate by the area ratio and the frame-rate ratio, takes 90 percent,
        /// truncates to int and integer-divides by 1000. Example: the CRF23 row (25155751) with a
        /// scaled 1920x1080 output at 30 fps gives an area ratio of 2073600/8294400 = 0.25 and an
        /// fps ratio of 1. Then 25155751*0.25*0.9 = 5660043.975, which casts to 5660043, and
        /// dividing by 1000 gives 5660.
        /// </summary>
        private int CalculateBitrate(Mapping mapping, Source source, IOptions options)
        {
            ResolutionScaler.ValidateResolution(options.Resolution);
            
            // The ratio uses the resolution that ResolutionScaler computes for this source and
            // these options, not options.Resolution directly, so any adjustment it makes changes
            // the bitrate.
            var resolution = ResolutionScaler.CalculateResolution(source, options);
            // The cast to double avoids integer division, which would give 0 for any output
            // smaller than the reference area.
            var areaRatio = (resolution.Width * resolution.Height)/(double)_mappingArea;
            var framesPerSeconds = options.FramesPerSecond/(double)_mappingFramesPerSecond;
            var ratio = areaRatio * framesPerSeconds;
            
            // The cast applies to the product before the division, so the value is truncated
            // twice: once to int, then again by integer division.
            return (int)(mapping.Bitrate * ratio * 0.9) / 1000;
        }
        
        /// <summary>
        /// A linear search for the row that matches the selected ConstantRateFactor; the first
        /// match wins.
        /// </summary>
        private int CalculateBitrate(Source source, IOptionsH264 options)
        {
            foreach (var mapping in _mappings)
            {
                if (mapping.ConstantRateFactor == options.ConstantRateFactor)
                {
                    return CalculateBitrate(mapping, source, options);
                }
            }

            // Any ConstantRateFactor without a table row uses index 22, the CRF23 row, which is
            // also the OptionsH264 default.
            return CalculateBitrate(_mappings[22], source, options);
        }

        /// <summary>
        /// Truncates 120 percent of the bitrate; for example, 5660 gives 6792.
        /// </summary>
        private int CalculateMaxBitrate(int bitrate)
        {
            return (int)(bitrate * 1.2);
        }

        /// <summary>
        /// Global flags and the input come first, then the output encoding options, the stream
        /// mappings and the progress pipe, with the target file last, because ffmpeg applies output
        /// options to the output file named after them.
        /// </summary>
        protected override void BuildCommand(StringBuilder builder, Source source, FileInfo targetFile, IOptions options, TranscodeFlags flags)
        {
            // Options that are not H.264 options fall back to a fresh OptionsH264, so the profile
            // and bitrate use its defaults (Main, CRF23) while the other steps still read the
            // passed options.
            var optionsH264 = options as IOptionsH264 ?? new OptionsH264();
            
            BuildAlwaysOverwrite(builder);
            BuildLogLevel(builder);
            BuildInput(builder, source.SourceFile.File);
            BuildSilentAudioProvider(builder, source, options, flags);
            BuildProfile(builder, optionsH264);
            // Takes the place of the -preset and -crf steps that the libx264 builder uses.
            BuildBitRate(builder, source, optionsH264);
            BuildFramesPerSecond(builder, options);
            BuildFilterGraph(builder, source, options, flags);
            BuildCodec(builder, options);
            BuildThreads(builder);
            BuildAudio(builder, source, options, flags);
            BuildVideoMapping(builder, source, options, flags);
            BuildAudioMapping(builder, source, options, flags);
            BuildProgressPipe(builder);
            BuildTargetFile(builder, targetFile);
        }

        /// <summary>
        /// An immutable pair of a ConstantRateFactor and its table bitrate before scaling.
        /// </summary>
        private readonly struct Mapping
        {
            internal Mapping(ConstantRateFactor constantRateFactor, int bitrate)
            {
                ConstantRateFactor = constantRateFactor;
                Bitrate = bitrate;
            }
            
            internal readonly ConstantRateFactor ConstantRateFactor;
            internal readonly int Bitrate;
        }
    }
}
