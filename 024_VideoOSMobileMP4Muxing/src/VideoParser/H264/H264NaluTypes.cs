/*
 * FrameType counts Unknown 0, I 1, P 2, B 3; H264NaluType counts up from Unspecified 0 to
 * FilterData 12, so each member equals its H.264 nal_unit_type code.
 */
namespace VideoOS.Mobile.MP4Muxing.VideoParser.H264
{
    public enum FrameType
    {
        Unknown = 0,
        I,
        P,
        B
    }

    public enum H264NaluType
    {
        Unspecified = 0,
        NonIdr,
        DataPortionA,
        DataPortionB,
        DataPortionC,
        Idr,
        Sei,
        Sps,
        Pps,
        AccessUd,
        EoSeq,
        EoStream,
        FilterData
    }
}
