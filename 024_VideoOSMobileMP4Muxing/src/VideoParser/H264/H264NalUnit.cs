/*
 * Raw NAL bytes plus the header fields filled by H264RbspParser.ReadNalUnit.
 */
namespace VideoOS.Mobile.MP4Muxing.VideoParser.H264
{
    public class H264NalUnit
    {
        public byte[] Data;
        public byte NalRefIdc;
        public byte NalUnitType;
    }
}
