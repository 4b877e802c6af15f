using VideoOS.Mobile.Portable.MetaChannel;
using VideoOS.Mobile.Portable.VideoChannel;

namespace VideoOS.Mobile.MP4Muxing.VideoParser.H264
{
    /// <summary>
    /// Caches the last headers parsed from a sync frame and returns them for other frames.
    /// </summary>
    public class H264ParamSetParser : IH264ParamsSetParser
    {
        // Ref. ISO/IEC 14496-15
        public const byte NaluIdIdr = 5;
        public const byte NaluIdSps = 7;
        public const byte NaluIdPps = 8;

        private H264NaluHeaders _h264NaluHeaders;

        /// <summary>
        /// Within a sync frame the SPS must come before the PPS.
        /// </summary>
        readonly byte[] _naluIds = { NaluIdSps, NaluIdPps };

        /// <summary>
        /// Create NaluHeaders for the given sync frame
        /// </summary>
        /// <param name="gbdFrame"></param>
        public H264NaluHeaders GetParamSetHeader(IGbdVideoData gbdFrame)
        {
            if (gbdFrame == null || !gbdFrame.IsSyncFrame)
            {
                return _h264NaluHeaders;
            }

            _h264NaluHeaders = GetParamSetHeader(gbdFrame.ByteBuffer);
            return _h264NaluHeaders;
        }

        /// <summary>
        /// Create NaluHeaders for the given data buffer (sync frame)
        /// </summary>
        /// <param name="frameBuffer"></param>
        public H264NaluHeaders GetParamSetHeader(ByteBuffer frameBuffer)
        {
            if (frameBuffer == null || frameBuffer.lenWritten <= 0)
            {
                return null;
            }

            return ParseAnnexBHeader(frameBuffer);
        }

        /// <summary>
        /// Extract the NaluTypeCode from the given buffer offset position
        /// </summary>
        /// <param name="byteBuffer"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        public static byte NaluTypeExtractor(ByteBuffer byteBuffer, int offset)
        {
            byte b = 0;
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
            // The H.264 type is the low five bits of the one-byte NAL header.
            return (byte)(naluStartByte & 0x1F);
        }

        public static bool IsDataNalu(byte nalUnitType)
        {
            var t = (H264NaluType)nalUnitType;
            // Covers the range of enum values from NonIDR through IDR.
            if (t >= H264NaluType.NonIdr && t <= H264NaluType.Idr)
            {
                return true;
            }

            return false;
        }

        private H264NaluHeaders ParseAnnexBHeader(ByteBuffer frameBuffer)
        {
            var h = ParamsSetParser.ParseAnnexBHeader(frameBuffer, _naluIds, NaluTypeExtractor);
            if (h == null) return null;

            var headerSpsInfo = h.Get(NaluIdSps);
            var headerPpsInfo = h.Get(NaluIdPps);

            if (headerSpsInfo == null || headerPpsInfo == null) return null;

            var sps = headerSpsInfo.ExtractData(frameBuffer);
            var pps = headerPpsInfo.ExtractData(frameBuffer);
            return new H264NaluHeaders(sps, pps); // Resulting headers
        }
    }
}
