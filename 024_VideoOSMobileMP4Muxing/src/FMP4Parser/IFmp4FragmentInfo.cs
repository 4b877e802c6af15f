/*
 * Read-only description of a fragment to build: codec and track identity, timing (first frame UTC
 * time, whole segment duration, fMP4 timescale), plus fragmenter state and codec output
 * parameters.
 */
using System;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Fmp4FragmentInfos;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser
{
    public interface IFmp4FragmentInfo
    {
        uint CodecType { get; }
        DateTime FirstFrameTimeUtc { get; }
        TimeSpan WholeSegmentDuration { get;}
        uint TimeScaleInFmp4 { get; }
        uint TrackId { get; }

        Fmp4FragmenterState FragmenterState { get; }
        Mp4MuxerCodecOutputParameters CodecOutputParams { get; }
    }
}
