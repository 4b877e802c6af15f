/*
 * Builds the bytes of one fMP4 fragment from a root box, a list of video frames and the fragment
 * settings.
 */
using System.Collections.Generic;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes;
using VideoOS.Mobile.Portable.VideoChannel;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser
{
    public interface IFmp4Fragmenter
    {
        byte[] CreateFragment( RootBox rootBox, 
            IReadOnlyList<IGbdVideoData> listFrames, 
            IFmp4FragmentInfo fmp4FragmentInfo);
    }
}
