/*
 * Checks the rules under a merge job without running ffmpeg: turning ffmpeg's progress lines into
 * frame counts, choosing the size a source is scaled to, and building the transcode and merge
 * command lines. Options come from Factory.CreateOptions(Codec.H264), and each case changes only
 * the fields it depends on.
 */
using System.IO;
using VideoOS.MediaMerger.MergeTool.Options;
using VideoOS.MediaMerger.MergeTool.Options.H264;
using VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console;
using VideoOS.MediaMerger.MergeTool.Providers.FFmpeg.Console.CommandBuilders;
using Xunit;

namespace VideoOS.MediaMerger.MergeTool.Tests
{
    /// <summary>
    /// Rules the merge job rests on: progress parsing, resolution scaling and transcode/merge commands.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void FrameProgressParser_SumsFramesAndDropsLessDuplicatesPerProgressInterval()
        {
            var parser = new FrameProgressParser();
            long frames;

            // Lines other than progress= only add to the running count and return false.
            Assert.False(parser.GetProcessedFrameCount("frame=100", out frames));
            Assert.False(parser.GetProcessedFrameCount("fps=25.0", out frames));
            Assert.False(parser.GetProcessedFrameCount("drop_frames=5", out frames));
            Assert.False(parser.GetProcessedFrameCount("dup_frames=2", out frames));
            // frame=100 plus drop_frames=5 minus dup_frames=2 gives 103; the fps line does not
            // count.
            Assert.True(parser.GetProcessedFrameCount("progress=continue", out frames));
            Assert.Equal(103, frames);

            // The counters restart after each progress line, so an interval with no frame lines
            // reports 0.
            Assert.True(parser.GetProcessedFrameCount("progress=end", out frames));
            Assert.Equal(0, frames);
        }

        /// <summary>
        /// Each row gives source width, height, sample aspect ratio, box, PreventUpscale, then the
        /// expected size; for example 1920x1080 into VGA is divided by 3 to give 640x360, and 480 /
        /// 0.9 ≈ 533.3 is made even as 534.
        /// </summary>
        [Theory]
        [InlineData(1920, 1080, 1.0, ResolutionPreset.VGA, false, 640, 360)]   // fit into the box
        [InlineData(320, 240, 1.0, ResolutionPreset.HD, true, 320, 240)]       // no upscale
        [InlineData(320, 240, 1.0, ResolutionPreset.HD, false, 960, 720)]      // upscale allowed
        [InlineData(720, 480, 0.9, ResolutionPreset.FullHD, true, 720, 534)]   // sample aspect, then even
        [InlineData(700, 400, 1.2, ResolutionPreset.VGA, true, 640, 306)]      // wide pixels, fit, even
        public void ResolutionScaler_AppliesAspectFitsBoxAndRoundsToEven(int width, int height, double sampleAspectRatio, ResolutionPreset box, bool preventUpscale, int expectedWidth, int expectedHeight)
        {
            var options = Factory.CreateOptions(Codec.H264);
            options.Resolution = new Resolution(box);
            options.PreventUpscale = preventUpscale;

            // Only width, height and sample aspect ratio are set on the probe; the result must fit
            // the box and keep the aspect ratio.
            Resolution result = ResolutionScaler.CalculateResolution(new ProbeInfo { Width = width, Height = height, SampleAspectRatio = sampleAspectRatio }, options);

            Assert.Equal(expectedWidth, result.Width);
            Assert.Equal(expectedHeight, result.Height);
        }

        [Fact]
        public void CommandBuilders_AddSilentAudioBitrateAndOutputFormat()
        {
            var options = (IOptionsH264)Factory.CreateOptions(Codec.H264);
            // The probe names no audio stream, which is why the builders add a silent track.
            var source = new Source(new SourceFile(new FileInfo("in.mp4")), new ProbeInfo { Width = 1920, Height = 1080, SampleAspectRatio = 1, VideoStreamIndex = 0 });
            var output = new FileInfo("out.mkv");

            // A source without audio gets a silent track from a second input while audio is on.
            string x264 = new TranscodeCommandBuilderSoftwareH264Libx264().BuildCommand(source, output, options);
            Assert.Contains("-f lavfi -i anullsrc=cl=stereo:r=44100 -shortest", x264);
            Assert.Contains("-c:v libx264 -ar 44100 -c:a aac -ac 2 -map 0:0 -map 1:a", x264);
            // With TranscodeFlags.DisableAudio the silent input is left out.
            Assert.DoesNotContain("anullsrc", new TranscodeCommandBuilderSoftwareH264Libx264().BuildCommand(source, output, options, TranscodeFlags.DisableAudio));

            // OpenH264 turns CRF 23 at 1920x1080, 30 fps into 5660 kbit/s, ceiling 20% above.
            Assert.Contains("-b:v 5660k -maxrate:v 6792k", new TranscodeCommandBuilderSoftwareH264LibopenH264().BuildCommand(source, output, options));

            // Merging copies streams with -c copy and does not re-encode; the default container is
            // matroska, and MediaFormat.MP4 switches -f to mp4.
            Assert.Contains("-f matroska -c copy", new MergeCommandBuilder().BuildCommand(output, new FileInfo("list.lst"), options));
            options.MediaFormat = MediaFormat.MP4;
            Assert.Contains("-f mp4 -c copy", new MergeCommandBuilder().BuildCommand(output, new FileInfo("list.lst"), options));
        }
    }
}
