using VideoOS.Mobile.Portable.MetaChannel;
using VideoOS.Mobile.Portable.VideoChannel;

namespace VideoOS.Mobile.MP4Muxing.VideoParser.H265
{
    /// <summary>
    /// Caches the last headers parsed from a sync frame; other frames get that cached value, which
    /// may be null.
    /// </summary>
    public class H265ParamSetParser : IH265ParamsSetParser
    {
        private H265NaluHeaders _h265NaluHeaders;

        /// <summary>
        /// Create NaluHeaders for the given sync frame
        /// </summary>
        /// <param name="gbdFrame"></param>
        public H265NaluHeaders GetParamSetHeader(IGbdVideoData gbdFrame)
        {
            if (gbdFrame == null || !gbdFrame.IsSyncFrame)
            {
                return _h265NaluHeaders;
            }

            // A sync frame that fails to parse replaces the cache with null.
            _h265NaluHeaders = GetParamSetHeader(gbdFrame.ByteBuffer);
            return _h265NaluHeaders;
        }

        /// <summary>
        /// Create NaluHeaders for the given data buffer (sync frame)
        /// </summary>
        /// <param name="frameBuffer"></param>
        public H265NaluHeaders GetParamSetHeader(ByteBuffer frameBuffer)
        {
            if (frameBuffer == null || frameBuffer.lenWritten <= 0)
            {
                return null;
            }

            return ParseAnnexBHeader(frameBuffer);
        }

        // Ref. ISO/IEC 14496-15
        // { VPS, SPS, PPS }
        readonly byte[] _naluIds = {
            (byte)H265NaluType.Vps,
            (byte)H265NaluType.Sps,
            (byte)H265NaluType.Pps
        };

        /// <summary>
        /// Extract the NaluTypeCode from the given buffer offset position
        /// </summary>
        /// <param name="byteBuffer"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        public static byte NaluTypeExtractor(ByteBuffer byteBuffer, int offset)
        {
            byte b = 0;
            // Needs at least two bytes from offset; otherwise it returns 0, which matches no
            // parameter set type.
            if (byteBuffer != null && byteBuffer.data != null && (byteBuffer.lenWritten - offset) > 1)
            {
                b = NaluTypeExtractor(byteBuffer.data[byteBuffer.begin + offset]);
            }

            return b;
        }

        // This method retieves the NaluTypeCode from a given Nalu-unit header
        // (Distilled to a method to simplify possible later adaptation).
        public static byte NaluTypeExtractor(byte naluStartByte)
        {
            // Remove header code start and end bits
            return (byte)((naluStartByte >> 1) & 0x3F);
        }

        public static bool IsDataNalu(byte nalUnitType)
        {
            var type = (H265NaluType)nalUnitType;
            // Only these two type ranges count as slice data; every other type returns false.
            if ((type >= H265NaluType.SliceTrailN && type <= H265NaluType.SliceRaslR)
                || (type >= H265NaluType.SliceBla && type <= H265NaluType.SliceCra))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Parse ALL parameter set offsets and lengths
        /// </summary>
        /// <param name="frameBuffer"></param>
        /// <returns></returns>
        private H265NaluHeaders ParseAnnexBHeader(ByteBuffer frameBuffer)
        {
            var headers = ParamsSetParser.ParseAnnexBHeader(frameBuffer, _naluIds, NaluTypeExtractor);
            if (headers == null)
            {
                return null;
            }

            var headerVpsInfo = headers.Get((byte)H265NaluType.Vps);
            var headerSpsInfo = headers.Get((byte)H265NaluType.Sps);
            var headerPpsInfo = headers.Get((byte)H265NaluType.Pps);

            if (headerVpsInfo == null || headerSpsInfo == null || headerPpsInfo == null)
            {
                return null;
            }

            var vps = headerVpsInfo.ExtractData(frameBuffer);
            var sps = headerSpsInfo.ExtractData(frameBuffer);
            var pps = headerPpsInfo.ExtractData(frameBuffer);
            return new H265NaluHeaders(vps, sps, pps);
        }
    }
}
