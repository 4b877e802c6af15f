/*
 * Codec-specific hooks for the muxer: a codec type code, building the visual sample entry from a
 * frame and output parameters, and returning pairs of uint start offsets found in a frame.
 */
using System;
using System.Collections.Generic;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations.SampleEntries;
using VideoOS.Mobile.Portable.VideoChannel;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser
{
    public interface IMp4MuxerCodecImpl
    {
        uint CodecType { get; }
        SampleEntry CreateVisualSampleEntry(IGbdVideoData gbdVideoData, Mp4MuxerCodecOutputParameters ouputParams);
        IList<Tuple<uint, uint>> GetStartOffsets(IGbdVideoData gbdVideoData);
    }
}
