/*
 * Reads the H.264 parameter set NAL headers from one video frame.
 */
using VideoOS.Mobile.Portable.VideoChannel;

namespace VideoOS.Mobile.MP4Muxing.VideoParser.H264
{
    public interface IH264ParamsSetParser
    {
        H264NaluHeaders GetParamSetHeader(IGbdVideoData gbdFrame);
    }
}
