/*
 * Raw H.265 NAL bytes plus header fields filled by H265RbspParser.ReadNalUnit.
 */
namespace VideoOS.Mobile.MP4Muxing.VideoParser.H265
{
    public class H265NalUnit
    {
        public byte[] Data;

        public byte NalUnitType;
        public byte NuhLayerId;
        public byte NuhTempId;
    }
}
