/*
 * Drives the fragmented MP4 muxer end to end and checks its boxes down to the byte. Clips are
 * encoded with ffmpeg as Annex B streams and split into frames and groups of pictures. The first
 * group is muxed with Fmp4MuxerInstance and each later group with Fmp4FragmenterInstance. The
 * result is read back with ffprobe and with the library's own parsers. One Fmp4FragmentInfo is
 * passed to every call, so its fragmenter state carries sequence numbers from one fragment to the
 * next. Lower-level tests cover parameter-set parsing, start-code search, emulation-prevention
 * removal, and box serialization round trips.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using VideoOS.Mobile.MP4Muxing.FMP4Parser;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.DataTypes;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations.SampleEntries;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Mp4MuxerCodecs;
using VideoOS.Mobile.MP4Muxing.VideoParser;
using VideoOS.Mobile.MP4Muxing.VideoParser.H264;
using VideoOS.Mobile.Portable.MetaChannel;
using VideoOS.Mobile.Portable.VideoChannel;
using Xunit;

namespace VideoOS.Mobile.MP4Muxing.Tests
{
    public class MuxingTests
    {
        /// <summary>
        /// Both codec implementations are offered to every muxer instance; a CodecType that neither
        /// handles gives null, as the unsupported-codec test shows.
        /// </summary>
        private static readonly IMp4MuxerCodecImpl[] Codecs = { new H264Mp4MuxerCodecImpl(), new H265Mp4MuxerCodecImpl() };

        /// <summary>
        /// Output is read before WaitForExit, since waiting first could stall on a full output
        /// pipe. A non-zero exit code fails the test with the tool's error text as the message.
        /// </summary>
        private static string Run(string tool, string arguments)
        {
            var process = Process.Start(new ProcessStartInfo(tool, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            var output = process.StandardOutput.ReadToEnd();
            var error = process.StandardError.ReadToEnd();
            process.WaitForExit();
            Assert.True(process.ExitCode == 0, error);
            return output;
        }

        /// <summary>
        /// Writes one second of the lavfi test pattern at 25 fps, so 25 frames, to a new temp file.
        /// The encoder arguments choose the codec, the GOP length and the raw output format.
        /// </summary>
        private static string Encode(string encoderArgs, string extension, string size = "320x240")
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
            Run("ffmpeg", $"-loglevel error -y -f lavfi -i testsrc=duration=1:size={size}:rate=25 -pix_fmt yuv420p {encoderArgs} {path}");
            return path;
        }

        private static byte[] MuxFile(string path, bool h265, out Fmp4FragmentInfo info)
        {
            // Frames are stamped at 25 per second, and a new group starts at each sync frame. With
            // -g 10 the 25 frames become groups of 10, 10 and 5.
            var gops = Mp4Mux.Program.SplitAtSyncFrames(Mp4Mux.Program.ToFrames(File.ReadAllBytes(path), h265, 25));
            info = new Fmp4FragmentInfo { CodecType = (uint)(h265 ? Mp4MuxerCodecTypes.H265 : Mp4MuxerCodecTypes.H264) };
            // The first frame's time anchors the fragment timeline kept in the shared info.
            info.FirstFrameTimeUtc = gops[0][0].PicTimeUtc;
            var output = new MemoryStream();
            // The muxer's output for the first group comes first in the file.
            var first = new Fmp4MuxerInstance(Codecs).Mux(gops[0], info);
            output.Write(first, 0, first.Length);
            foreach (var gop in gops.Skip(1))
            {
                // Each fragment gets a new fragmenter and a fresh RootBox. Continuity lives in
                // info.FragmenterState, which is why the sequence number still reaches 3.
                var fragment = new Fmp4FragmenterInstance(Codecs).CreateFragment(new RootBox(), gop, info);
                output.Write(fragment, 0, fragment.Length);
            }
            return output.ToArray();
        }

        private static string Probe(byte[] mp4)
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mp4");
            File.WriteAllBytes(path, mp4);
            // Counting frames makes ffprobe decode the whole file, so nb_read_frames shows whether
            // every fragment was reached.
            return Run("ffprobe", $"-v error -count_frames -show_entries stream=codec_name,codec_tag_string,width,height,nb_read_frames -of compact=p=0 {path}").Trim();
        }

        [Fact]
        public void MuxesH264IntoFragmentedMp4ThatFfprobeReads()
        {
            // -bf 0 keeps decode order equal to display order, and -g 10 puts sync frames at 0, 10
            // and 20.
            var mp4 = MuxFile(Encode("-c:v libx264 -bf 0 -g 10 -bsf:v h264_mp4toannexb -f h264", ".264"), false, out var info);

            Assert.Equal("codec_name=h264|codec_tag_string=avc1|width=320|height=240|nb_read_frames=25", Probe(mp4));
            // Three groups give three fragments, so the sequence number ends at 3.
            Assert.Equal(3u, info.FragmenterState.SequenceNumber);
            var samples = Mp4TrunSamplesParser.Do(mp4);
            Assert.Equal(25, samples.Count);
            // At a timescale of 1000, each of the 25 frames lasts 40 units, and together they sum
            // to 1000, one second.
            Assert.Equal(1000, samples.Sum(s => (long)s.SampleDuration.Value));
            // Only the three group starts carry the sync flag.
            Assert.Equal(3, samples.Count(s => !s.SampleFlags.IsNotSyncSample));
            var parsed = new Fmp4FragmentInfo();
            // Parsing the bytes back recovers the timescale and the final sequence number that the
            // writer used.
            Fmp4FragmentInfoParser.Do(mp4, parsed);
            Assert.Equal(1000u, parsed.TimeScaleInFmp4);
            Assert.Equal(3u, parsed.FragmenterState.SequenceNumber);
        }

        [Fact]
        public void RemuxJoinsFragmentsIntoOneAndStaysReadable()
        {
            var mp4 = MuxFile(Encode("-c:v libx264 -bf 0 -g 10 -bsf:v h264_mp4toannexb -f h264", ".264"), false, out _);

            // With true, the next asserts expect exactly one ftyp, moov, moof and mdat, so all
            // fragments are joined into one moof/mdat pair.
            var remuxed = Fmp4Remuxer.Do(mp4, true);

            var root = new RootBox();
            root.InitFromBuffer(remuxed, 0, (uint)remuxed.Length, BoxFactory.Fmp4Remuxer);
            Assert.Equal(new[] { "ftyp", "moov", "moof", "mdat" }, root.Children.Select(b => b.BoxType));
            // The root size equals the buffer length, so no bytes are left unparsed or counted
            // twice.
            Assert.Equal((uint)remuxed.Length, root.Size);
            Assert.Equal("codec_name=h264|codec_tag_string=avc1|width=320|height=240|nb_read_frames=25", Probe(remuxed));
        }

        [Fact]
        public void MuxesH265IntoHvc1()
        {
            var mp4 = MuxFile(Encode("-c:v libx265 -x265-params bframes=0:keyint=10:log-level=error -bsf:v hevc_mp4toannexb -f hevc", ".265"), true, out var info);

            Assert.Equal("codec_name=hevc|codec_tag_string=hvc1|width=320|height=240|nb_read_frames=25", Probe(mp4));
            // Muxing also fills CodecOutputParams in the shared info, which the test reads
            // afterwards.
            Assert.Equal(1u, info.CodecOutputParams.Profile);
        }

        [Fact]
        public void UnsupportedCodecGivesNullAndFrameWithoutParameterSetsIsRefused()
        {
            // Two units behind start codes of four and three bytes, with no SPS or PPS among them.
            var frame = new GbdVideoData { IsSyncFrame = true, ByteBuffer = new ByteBuffer { data = new byte[] { 0, 0, 0, 1, 0x65, 0x88, 0, 0, 1, 0x41 }, lenWritten = 10 } };

            // A codec type that neither implementation handles gives null instead of an exception.
            Assert.Null(new Fmp4MuxerInstance(Codecs).Mux(new[] { frame }, new Fmp4FragmentInfo { CodecType = 0x4D4A5047 }));
            // A supported codec with no parameter sets throws InvalidDataException.
            Assert.Throws<InvalidDataException>(() => new Fmp4MuxerInstance(Codecs).Mux(new[] { frame }, new Fmp4FragmentInfo { CodecType = (uint)Mp4MuxerCodecTypes.H264 }));
        }

        [Fact]
        public void SpsParserAppliesCroppingAndStartCodesAreFound()
        {
            // 100x60 is not a multiple of 16-pixel macroblocks, so the SPS codes 112x64 plus
            // cropping. Width and Height must come out after cropping.
            var bytes = File.ReadAllBytes(Encode("-c:v libx264 -bsf:v h264_mp4toannexb -f h264", ".264", "100x60"));
            var headers = new H264ParamSetParser().GetParamSetHeader(new ByteBuffer { data = bytes, lenWritten = bytes.Length });
            Assert.Equal(100, headers.Sps.Width);
            Assert.Equal(60, headers.Sps.Height);
            Assert.Equal(100, headers.Sps.ProfileIdc);

            // The returned offset is the prefix length, so the payload starts at byte 4 or byte 3.
            Assert.Equal(4u, Mp4FrameHelper.GetStartOffset(new byte[] { 0, 0, 0, 1, 0x67 }));
            Assert.Equal(3u, Mp4FrameHelper.GetStartOffset(new byte[] { 0, 0, 1, 0x67 }));
            // A buffer with no start code still yields a single (0, 0) pair rather than an empty
            // list.
            var noStartCode = Mp4FrameHelper.GetStartOffsetsTillData(new ByteBuffer { data = new byte[] { 1, 2, 3, 4, 5 }, lenWritten = 5 }, H264ParamSetParser.NaluTypeExtractor, H264ParamSetParser.IsDataNalu);
            Assert.Equal(new[] { Tuple.Create(0u, 0u) }, noStartCode);
            // Each 0,0,3 triple drops its 3, giving 0,0,1,0,0,2. The result keeps the input's
            // eight-byte length, with zeros at the end.
            Assert.Equal(new byte[] { 0, 0, 1, 0, 0, 2, 0, 0 }, EmulationPrevention.Remove(new byte[] { 0, 0, 3, 1, 0, 0, 3, 2 }));
        }

        [Fact]
        public void BoxesSerializeToTheirSizeAndParseBack()
        {
            var trun = new TrackFragmentRunBox { Version = 1 };
            trun.Samples.Add(new TrackFragmentRunBoxSample { SampleDuration = 40, SampleSize = 1000, SampleFlags = new SampleFlags { IsNotSyncSample = true } });
            trun.Samples.Add(new TrackFragmentRunBoxSample { SampleDuration = 40, SampleSize = 500, SampleFlags = new SampleFlags() });
            trun.DataOffset = 99;
            // Called once every field is set and before any size is read.
            trun.FinalizeChanges();
            var avcc = new AvcDecoderConfigurationBox { SpsData = new byte[20], PpsData = new byte[4] };
            var root = new RootBox();
            var traf = Fmp4Muxer.AddBox<TrackFragmentBox>(Fmp4Muxer.AddBox<MovieFragmentBox>(root));
            traf.AddChild(trun);
            root.AddChild(avcc);
            root.AddChild(new GenericMultiDataBox("free") { Datas = { new GenericMultiDataBoxData { Buffer = new byte[] { 1, 2, 3 }, DataCount = 3 } } });

            // 12 bytes of box header with version and flags, 4 for the sample count, 4 for the
            // data offset, and 12 per sample for duration, size and flags: 44 in all.
            Assert.Equal(12u + 4 + 4 + 2 * 12, trun.Size);
            // The 35 payload bytes are 20 SPS bytes, 4 PPS bytes, and 11 bytes of record fields,
            // counts and length prefixes.
            Assert.Equal(8u + 35, avcc.Size);
            var bytes = new byte[root.Size];
            root.WriteToStream(new MemoryStream(bytes));
            // The free box is written last: a big-endian size of 11 (an 8-byte header plus 3 data
            // bytes), the type, then the data.
            Assert.Equal(new byte[] { 0, 0, 0, 11, (byte)'f', (byte)'r', (byte)'e', (byte)'e', 1, 2, 3 }, bytes.Skip(bytes.Length - 11));

            var parsed = new RootBox();
            parsed.InitFromBuffer(bytes, 0, (uint)bytes.Length, BoxFactory.Fmp4Remuxer);
            // Root, moof, traf, trun: parsing rebuilds the tree in the order the boxes were added.
            var parsedTrun = (TrackFragmentRunBox)parsed.Children[0].Children[0].Children[0];
            Assert.Equal(99u, parsedTrun.DataOffset);
            Assert.Equal(new uint?[] { 1000, 500 }, parsedTrun.Samples.Select(s => s.SampleSize));
            Assert.Equal(new[] { true, false }, parsedTrun.Samples.Select(s => s.SampleFlags.IsNotSyncSample));
            Assert.Equal(20, ((AvcDecoderConfigurationBox)parsed.Children[1]).SpsData.Length);
            var reWritten = new byte[parsed.Size];
            parsed.WriteToStream(new MemoryStream(reWritten));
            // Writing the parsed tree again must reproduce the input byte for byte.
            Assert.Equal(bytes, reWritten);
        }
    }
}
