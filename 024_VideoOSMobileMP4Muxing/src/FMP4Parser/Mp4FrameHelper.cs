/*
 * Finds Annex B start codes (00 00 01 or 00 00 00 01) in a frame buffer and reports each one as a
 * (position relative to buffer begin, code length) pair, which Mp4Frame uses to split units. A
 * one-entry overload covers callers that treat everything after the first code as one unit.
 */
using System;
using System.Collections.Generic;
using VideoOS.Mobile.Portable.MetaChannel;
using VideoOS.Mobile.Portable.VideoChannel;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser
{
    public static class Mp4FrameHelper
    {
        public static IList<Tuple<uint, uint>> GetStartOffsets(IGbdVideoData gbdVideoData,
                                                               Func<byte, byte> naluTypeExtractor,
                                                               Func<byte, bool> isDataNaluChecker)
        {
            // A null frame yields null rather than an empty list.
            return gbdVideoData == null ? null : GetStartOffsetsTillData(gbdVideoData.ByteBuffer, naluTypeExtractor, isDataNaluChecker);
        }

        public static IList<Tuple<uint, uint>> GetStartOffsetsTillData(ByteBuffer byteBuffer, Func<byte, byte> naluTypeExtractor, Func<byte, bool> isDataNaluChecker)
        {
            var data = byteBuffer.data;
            var dataBeginOffset = (uint) byteBuffer.begin;
            var dataLength = byteBuffer.lenWritten;
            var result = new List<Tuple<uint, uint>>();

            // check if first nal unit has a start code
            if (GetStartOffset(data, dataBeginOffset) == 0)
            {
                // The single (0,0) entry signals that no start code was found.
                result.Add(new Tuple<uint, uint>(0, 0));
                return result; // return an error indication since start code is missing
            }

            // Only lenWritten bytes from begin are scanned, while the bounds check in
            // GetStartOffset uses the whole array length.
            for (uint i = 0; i < dataLength; ++i)
            {
                var dataIx = dataBeginOffset + i;
                var startCodeLength = GetStartOffset(data, dataIx);
                if (startCodeLength != 0)
                {
                    GetNalUnitType(data, dataIx + startCodeLength, naluTypeExtractor);

                    result.Add(new Tuple<uint, uint>(i, startCodeLength));

                    // start codes seen so far are necessary, continue with after the start code
                    i += startCodeLength;
                }
            }

            return result;
        }

        public static byte GetNalUnitType(byte[] data, uint startIndex, Func<byte, byte> naluTypeExtractor)
        {
            // Returns 0 for a null array or an index past its end, and otherwise hands the byte to
            // the extractor.
            return data == null || data.Length <= startIndex ? (byte) 0 : naluTypeExtractor(data[startIndex]);
        }

        /// <summary>
        /// Returns only the start offset of the first nal unit.
        /// </summary>
        /// <param name="byteBuffer"></param>
        /// <returns></returns>
        public static IList<Tuple<uint, uint>> GetStartOffsets(ByteBuffer byteBuffer)
        {
            // When a caller appends an end marker, as Mp4Frame does, this single entry yields one
            // unit running from after the code to the end.
            return new List<Tuple<uint, uint>>
            {
                new Tuple<uint, uint>(0, GetStartOffset(byteBuffer)) //Only first startOffset is needed
            };
        }

        public static uint GetStartOffset(ByteBuffer byteBuffer)
        {
            return GetStartOffset(byteBuffer.data, (uint) byteBuffer.begin);
        }

        public static uint GetStartOffset(byte[] data)
        {
            return GetStartOffset(data, 0);
        }

        public static uint GetStartOffset(byte[] data, uint startIndex)
        {
            // Four readable bytes are required even for a three-byte code.
            if (data == null || data.Length < startIndex + 4)
            {
                return 0;
            }

            // start codes:
            // 0x00000001 or 0x000001
            if (data[startIndex] == 0 && data[startIndex + 1] == 0 && data[startIndex + 2] == 1)
            {
                return 3;
            }

            // Reached only when byte 2 is 0, since 00 00 01 was ruled out above.
            if (data[startIndex] == 0 && data[startIndex + 1] == 0 && data[startIndex + 2] == 0 && data[startIndex + 3] == 1)
            {
                return 4;
            }

            return 0;
        }
    }
}
