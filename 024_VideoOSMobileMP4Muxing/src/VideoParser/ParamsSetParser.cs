using System;
using VideoOS.Mobile.Portable.MetaChannel;
using VideoOS.Mobile.Portable.VideoChannel;

namespace VideoOS.Mobile.MP4Muxing.VideoParser
{
    public static class ParamsSetParser
    {
        /// <summary>
        /// Matches 00 00 01 or 00 00 00 01 at position and sets startCodeLen to 3 or 4. With an
        /// extractor, the byte after the code must also give naluType.
        /// </summary>
        public static bool MatchStartCode(ByteBuffer frameBuffer, int position, byte naluType, out int startCodeLen, Func<ByteBuffer, int, byte> naluTypeExtractor = null)
        {
            startCodeLen = 0;
            // Needs four written bytes from position, even for a 3-byte code.
            if (frameBuffer == null || frameBuffer.lenWritten < position + 4 || position < 0)
            {
                return false;
            }

            var i = position;

            // fail if this byte is not zero
            if (frameBuffer.data[frameBuffer.begin + i] != 0)
            {
                return false;
            }
            i++;

            // fail if this byte is not zero
            if (frameBuffer.data[frameBuffer.begin + i] != 0)
            {
                return false;
            }
            i++; // the second zero byte

            if (frameBuffer.data[frameBuffer.begin + i] == 0)
            {
                i++; // this next zero byte is optional
            }

            // fail is this byte is not 0x01
            if (frameBuffer.data[frameBuffer.begin + i] != 1)
            {
                return false;
            }

            // should be a match if we don't have to check the type
            if (null == naluTypeExtractor || naluType == naluTypeExtractor(frameBuffer, i + 1))
            {
                // For 00 00 00 01 at position 0, i is 3, so the length is 4.
                startCodeLen = i - position + 1; // the +1 is because the 1 is part of the code
                return true;
            }

            return false;
        }

        /// <summary>
        /// Moves position to the next zero byte, the only byte a start code can begin with. Returns
        /// false at the end of the written data.
        /// </summary>
        public static bool FindNextZero(ByteBuffer frameBuffer, ref int position)
        {
            if (frameBuffer == null || frameBuffer.lenWritten < position || position < 0)
            {
                return false;
            }

            while (position < frameBuffer.lenWritten)
            {
                if (frameBuffer.data[frameBuffer.begin + position] == 0)
                {
                    return true;
                }
                position++;
            }

            // end of buffer... no of the value 0 found
            return false;
        }

        /// <summary>
        /// extraction parsing.
        /// </summary>
        /// <param name="frameBuffer"></param>
        /// <param name="position"></param>
        /// <param name="naluCode"></param>
        /// <param name="naluTypeExtractor"></param>
        /// <returns></returns>
        public static NaluInfo GetSequenceHeaderInfo(ByteBuffer frameBuffer, ref int position, byte naluCode, Func<ByteBuffer, int, byte> naluTypeExtractor)
        {
            // Scans forward for a start code of the wanted type, then for any start code after it,
            // which marks where this unit ends.
            int startCodeLen;

            /// Find frame start
            while (false == ParamsSetParser.MatchStartCode(frameBuffer, position, naluCode, out startCodeLen, naluTypeExtractor))
            {
                /// Try from next position.
                position++;

                // The increment comes before the search so a zero that failed to match is not
                // tried again forever.
                if (false == ParamsSetParser.FindNextZero(frameBuffer, ref position))
                {
                    return null;
                }
            }

            var realStart = position;

            /// Step position forward, by the probed startCodeLength
            position += startCodeLen;

            /// Find frame end.
            while (false == ParamsSetParser.MatchStartCode(frameBuffer, position, 0, out var nextStartcodeLength))
            {
                position++;

                if (false == ParamsSetParser.FindNextZero(frameBuffer, ref position))
                {
                    // A unit with no following start code is not returned, so a parameter set
                    // cannot be the last NAL in the buffer.
                    return null;
                }
            }

            /// Return NaluInfo-results
            return new NaluInfo(naluCode, realStart, position, startCodeLen);
        }

        /// <summary>
        /// Get NaluInfo for every sequence for which naluTypeExtractor returns one of the type codes defined in param setTypes.
        /// </summary>
        /// <param name="frameBuffer"></param>
        /// <returns></returns>
        public static NaluHeaders ParseAnnexBHeader(ByteBuffer frameBuffer, byte[] naluTypes, Func<ByteBuffer, int, byte> naluTypeExtractor)
        {
            // Position is shared across types, so the units must appear in the order given in
            // naluTypes; any one missing fails the whole parse with null.
            int position = 0; // Current position parsing, from start
            var headers = new NaluHeaders();

            // amount of parameter sets to expect in syncFrame, compare with parameter buffer validity test
            for (var i = 0; i < naluTypes.Length; i++)
            {
                var info = GetSequenceHeaderInfo(frameBuffer, ref position, naluTypes[i], naluTypeExtractor);
                if (info == null)
                {
                    return null;
                }

                headers.Add(info);
            }

            return headers;
        }
    }
}
