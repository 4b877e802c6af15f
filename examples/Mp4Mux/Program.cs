// Example caller of VideoOS.Mobile.MP4Muxing (no part of the program calls the muxer): it plays the
// mobile server's video channel, handing Annex-B frames to the muxer and fragmenter.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VideoOS.Mobile.MP4Muxing.FMP4Parser;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Mp4MuxerCodecs;
using VideoOS.Mobile.MP4Muxing.VideoParser.H264;
using VideoOS.Mobile.Portable.MetaChannel;
using VideoOS.Mobile.Portable.VideoChannel;

namespace Mp4Mux
{
    public static class Program
    {
        /// <summary>
        /// Mp4Mux input.264|input.265 output.mp4 [fps]: writes output.mp4 (init segment + one fragment per GOP)
        /// and output.remuxed.mp4 (re-parsed, fragments joined).
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: Mp4Mux input.264|input.265 output.mp4 [fps]");
                return 2;
            }
            // The codec is chosen from the input's extension alone. .265 or .hevc means H.265, and
            // anything else means H.264.
            var h265 = args[0].EndsWith(".265") || args[0].EndsWith(".hevc");
            // fps defaults to 25 and must be positive, because ToFrames divides by it. An argument
            // that is not a number makes int.Parse throw.
            var fps = args.Length > 2 ? int.Parse(args[2]) : 25;
            var frames = ToFrames(File.ReadAllBytes(args[0]), h265, fps);
            Console.WriteLine($"frames: {frames.Count}, sync frames: {frames.Count(f => f.IsSyncFrame)}");
            // For H.264 only, prints one text per frame from H264FrameTypeRbspParser, given the
            // offset that FirstVclNal finds for the frame's first slice NAL.
            if (!h265)
                Console.WriteLine("frame types: " + string.Concat(frames.Select(f => H264FrameTypeRbspParser.Parse(f.ByteBuffer.data, FirstVclNal(f, false)).ToString())));

            var codecs = new IMp4MuxerCodecImpl[] { new H264Mp4MuxerCodecImpl(), new H265Mp4MuxerCodecImpl() };
            var muxer = new Fmp4MuxerInstance(codecs);
            muxer.Start();

            var unknownCodec = new Fmp4FragmentInfo { CodecType = 0x4D4A5047 /* MJPG */ };
            Console.WriteLine("MJPG codec: " + (muxer.Mux(frames, unknownCodec) == null ? "not supported (null)" : "muxed"));

            // The same info object is passed to the muxer and to every fragmenter call, and its
            // CodecOutputParams are read from it after muxing.
            var info = new Fmp4FragmentInfo
            {
                CodecType = (uint)(h265 ? Mp4MuxerCodecTypes.H265 : Mp4MuxerCodecTypes.H264),
                FirstFrameTimeUtc = frames[0].PicTimeUtc
            };
            var gops = SplitAtSyncFrames(frames);
            var output = new MemoryStream();
            // The muxer writes the first GOP. Each later GOP becomes its own fragment from the
            // fragmenter, built on a fresh RootBox, and the bytes are appended in GOP order.
            var first = muxer.Mux(gops[0], info);
            output.Write(first, 0, first.Length);
            var fragmenter = new Fmp4FragmenterInstance(codecs);
            foreach (var gop in gops.Skip(1))
            {
                var fragment = fragmenter.CreateFragment(new RootBox(), gop, info);
                output.Write(fragment, 0, fragment.Length);
            }
            muxer.Stop();
            var bytes = output.ToArray();
            File.WriteAllBytes(args[1], bytes);
            Console.WriteLine($"{args[1]}: {bytes.Length} bytes, {gops.Count} fragments, {info.CodecOutputParams.Width}x{info.CodecOutputParams.Height}, profile {info.CodecOutputParams.Profile}, level {info.CodecOutputParams.Level}");

            var parsedInfo = new Fmp4FragmentInfo();
            // Reads the written bytes back. The duration sum counts a missing sample duration as 0
            // and adds in long.
            Fmp4FragmentInfoParser.Do(bytes, parsedInfo);
            var samples = Mp4TrunSamplesParser.Do(bytes);
            Console.WriteLine($"read back: time scale {parsedInfo.TimeScaleInFmp4}, last sequence number {parsedInfo.FragmenterState.SequenceNumber}, samples {samples.Count}, duration {samples.Sum(s => (long)s.SampleDuration.GetValueOrDefault())}");

            // Path.ChangeExtension turns out.mp4 into out.remuxed.mp4.
            var remuxedPath = Path.ChangeExtension(args[1], ".remuxed.mp4");
            var remuxed = Fmp4Remuxer.Do(bytes, true);
            File.WriteAllBytes(remuxedPath, remuxed);
            Console.WriteLine($"{remuxedPath}: {remuxed.Length} bytes, samples {Mp4TrunSamplesParser.Do(remuxed).Count}");
            return 0;
        }

        /// <summary>
        /// Cuts an Annex-B stream into access units: a new one starts at the first non-slice NAL
        /// (AUD, parameter set, SEI) or slice that follows a slice.
        /// </summary>
        public static List<GbdVideoData> ToFrames(byte[] stream, bool h265, int fps)
        {
            // Records each 00 00 01 start code. When a zero byte comes just before it, the
            // recorded position moves back one, so a 4-byte code 00 00 00 01 is kept whole.
            var starts = new List<int>();
            for (var i = 0; i + 3 <= stream.Length; i++)
                if (stream[i] == 0 && stream[i + 1] == 0 && stream[i + 2] == 1)
                    starts.Add(i > 0 && stream[i - 1] == 0 ? i - 1 : i);

            var frames = new List<GbdVideoData>();
            var baseTime = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            var syncTime = baseTime;
            int auStart = -1;
            bool auHasSlice = false, auIsSync = false;
            // Runs one step past the last start code, so the access unit still open at the end is
            // written out, even if it holds no slice. An empty list of start codes gives no
            // frames.
            for (var n = 0; n <= starts.Count; n++)
            {
                var isSlice = false;
                var isSync = false;
                if (n < starts.Count)
                {
                    // H.264 types 1 to 5 are slices and 5 is IDR. H.265 types below 32 are slices,
                    // and 16 to 21 are sync (IRAP) pictures.
                    var type = NalType(stream, starts[n], h265);
                    isSlice = h265 ? type < 32 : type >= 1 && type <= 5;
                    isSync = h265 ? type >= 16 && type <= 21 : type == 5;
                    // While the open unit has no slice yet, each further NAL joins it. Once it
                    // holds a slice, the next NAL of any kind closes it, so each unit carries one
                    // slice. For example, SPS, PPS, IDR, P gives SPS+PPS+IDR and P.
                    if (auStart >= 0 && !auHasSlice)
                    {
                        auHasSlice |= isSlice;
                        auIsSync |= isSync;
                        continue;
                    }
                }
                if (auStart >= 0)
                {
                    var end = n < starts.Count ? starts[n] : stream.Length;
                    // Frame k gets k/fps seconds after the base time, in whole ticks. At 25 fps,
                    // frame 3 is 3 × 10,000,000 / 25 = 1,200,000 ticks. SyncTimeUtc keeps the time
                    // of the latest sync frame, and is the base time before any sync frame.
                    var picTime = baseTime.AddTicks(TimeSpan.TicksPerSecond * frames.Count / fps);
                    if (auIsSync)
                        syncTime = picTime;
                    // Each buffer points into the whole input array with an offset and a length,
                    // so every frame shares that one array.
                    frames.Add(new GbdVideoData
                    {
                        ByteBuffer = new ByteBuffer { data = stream, begin = auStart, lenWritten = end - auStart },
                        IsSyncFrame = auIsSync,
                        SyncTimeUtc = syncTime,
                        PicTimeUtc = picTime,
                        NextFrameTimeUtc = baseTime.AddTicks(TimeSpan.TicksPerSecond * (frames.Count + 1) / fps)
                    });
                }
                auStart = n < starts.Count ? starts[n] : -1;
                auHasSlice = isSlice;
                auIsSync = isSync;
            }
            return frames;
        }

        private static int NalType(byte[] stream, int start, bool h265)
        {
            // If the third byte is 1 the start code is 3 bytes long, otherwise 4, and the header
            // byte follows it. H.264 keeps its low 5 bits (0x65 → 5), while H.265 takes bits 1 to
            // 6 (0x26 → 19).
            var header = stream[start + (stream[start + 2] == 1 ? 3 : 4)];
            return h265 ? (header >> 1) & 0x3F : header & 0x1F;
        }

        private static int FirstVclNal(IGbdVideoData frame, bool h265)
        {
            var b = frame.ByteBuffer;
            // Matches only 3-byte start codes, so a 4-byte code is found one byte later. Returns
            // the offset of the header of the first NAL of type 1 to 5, or the buffer's start if
            // there is none.
            for (var i = b.begin; i + 4 < b.begin + b.lenWritten; i++)
                if (b.data[i] == 0 && b.data[i + 1] == 0 && b.data[i + 2] == 1)
                {
                    var type = NalType(b.data, i, h265);
                    if (type >= 1 && type <= 5)
                        return i + 3;
                }
            return b.begin;
        }

        public static List<List<GbdVideoData>> SplitAtSyncFrames(List<GbdVideoData> frames)
        {
            var gops = new List<List<GbdVideoData>>();
            foreach (var frame in frames)
            {
                // A new group starts at each sync frame, and frames before the first sync frame
                // form a group of their own. Flags N S N S give [N] [S N] [S].
                if (frame.IsSyncFrame || gops.Count == 0)
                    gops.Add(new List<GbdVideoData>());
                gops[gops.Count - 1].Add(frame);
            }
            return gops;
        }
    }
}
