/*
 * Codec identifiers that pack four ASCII characters big-endian into a uint, with the first
 * character in the top byte.
 */
namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Mp4MuxerCodecs
{
    public enum Mp4MuxerCodecTypes : uint
    {
        H264 = ('H' << 24) + ('2' << 16) + ('6' << 8) + '4'   /*( 'H','2','6','4' )*/,
        H265 = ('H' << 24) + ('2' << 16) + ('6' << 8) + '5' /*( 'H','2','6','5' )*/
    }
}
