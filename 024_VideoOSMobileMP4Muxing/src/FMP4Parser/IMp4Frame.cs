/*
 * One frame ready for muxing: its data pieces as GenericMultiDataBoxData items, its track run
 * sample record and its total frame size.
 */
using System.Collections.Generic;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser
{
    public interface IMp4Frame
    {
        IEnumerable<GenericMultiDataBoxData> Datas { get; }
        TrackFragmentRunBoxSample TrunSample { get; }
        uint FrameSize { get; }
    }
}
