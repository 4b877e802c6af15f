/*
 * Turns one video frame into an fMP4 sample. The codec's start-code positions split the frame
 * buffer into units, and each unit is emitted as a 4-byte length segment followed by a segment
 * that points into the frame's own array. A trun sample records the duration, total size and sync
 * flag. The segments hold the frame's buffer reference, so that buffer must stay unchanged until
 * they are written out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.DataTypes;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations;
using VideoOS.Mobile.Portable.VideoChannel;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser
{
    public class Mp4Frame : IMp4Frame
    {
        private readonly List<GenericMultiDataBoxData> _datas = new List<GenericMultiDataBoxData>();
        private readonly TrackFragmentRunBoxSample _trunSample;

        public static Mp4Frame Factory(IGbdVideoData frame, IFmp4FragmentInfo fmp4FragmentInfo, IMp4MuxerCodecImpl mp4MuxerCodecImplementer, uint prevSampleStartTime)
        {
            return new Mp4Frame(frame, fmp4FragmentInfo, mp4MuxerCodecImplementer, prevSampleStartTime);
        }

        public Mp4Frame(IGbdVideoData frame, IFmp4FragmentInfo fmp4FragmentInfo, IMp4MuxerCodecImpl mp4MuxerCodecImplementer, uint prevSampleStartTime)
        {
            // Each entry is (position relative to ByteBuffer.begin, start code length).
            var startCodesPositions = mp4MuxerCodecImplementer.GetStartOffsets(frame);

            // The end marker lets the final unit run to the end of the written data.
            startCodesPositions.Add(new Tuple<uint, uint>((uint) frame.ByteBuffer.lenWritten, 0));

            for (var i = 1; i < startCodesPositions.Count; i++)
            {
                var item = startCodesPositions[i - 1];
                var nextItem = startCodesPositions[i];
                // Example: offsets (0,4), (20,4) and the marker (50,0) give units [4,20) of 16
                // bytes and [24,50) of 26 bytes.
                var startIndex = item.Item1 + item.Item2;
                var data = new GenericMultiDataBoxData {Buffer = frame.ByteBuffer.data, StartIndex = (uint) frame.ByteBuffer.begin + startIndex, DataCount = nextItem.Item1 - startIndex};
                // The length prefix replaces the start code, so each unit adds 4 bytes to
                // FrameSize.
                var dataLength = new GenericMultiDataBoxData {Buffer = BoxHelper.Int32ToBuffer(data.DataCount), StartIndex = 0, DataCount = 4};
                _datas.Add(dataLength);
                _datas.Add(data);
            }


            // The duration is measured from the previous sample's start to this frame's
            // NextFrameTimeUtc.
            var frameSampleStartTime = frame.RelativeFrameTimeInScale(fmp4FragmentInfo.TimeScaleInFmp4, prevSampleStartTime, fmp4FragmentInfo.FirstFrameTimeUtc);

            _trunSample = new TrackFragmentRunBoxSample
            {
                SampleDuration = frameSampleStartTime,
                SampleSize = FrameSize,
                SampleFlags = new SampleFlags {IsNotSyncSample = !frame.IsSyncFrame},
                ComposTimeOffset = 0
            };
        }

        /// <inheritdoc />
        public IEnumerable<GenericMultiDataBoxData> Datas
        {
            get { return _datas; }
        }

        /// <inheritdoc />
        public TrackFragmentRunBoxSample TrunSample
        {
            get { return _trunSample; }
        }

        public uint FrameSize
        {
            // Sums prefixes and payloads; the example above gives 4+16+4+26 = 50.
            get { return (uint) _datas.Sum(data => (long) data.DataCount); }
        }
    }
}
