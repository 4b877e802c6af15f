using VideoOS.Mobile.Portable.MetaChannel;

namespace VideoOS.Mobile.MP4Muxing.VideoParser
{
    /// <summary>
    /// Offsets are relative to the buffer's begin. End is where the next start code starts, so
    /// Length includes the start code.
    /// </summary>
    public class NaluInfo
    {
        public byte NaluType;

        public int Start;
        public int End;
        public int Length;
        // StartCode is either 001 or 0001

        public int StartCodeLength;
        public int StrippedCodeStart;
        public int StrippedCodeLength;
        public int StrippedNalStart;
        public int StrippedNalLength;

        /// <summary>
        /// Setup vartables based on arguments
        /// </summary>
        /// <param name="naluType"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="startCodeLen"></param>
        private void Initialize(byte naluType, int start = 0, int end = 0, int startCodeLen = 0)
        {
            NaluType = naluType;
            Start = start;
            End = end;
            Length = end - start;
            StartCodeLength = startCodeLen;
            // Example: start 10, end 30, 4-byte start code gives code start 14 and length 16; the
            // NAL payload skips one more header byte, giving 15 and 15.
            StrippedCodeStart = Start + startCodeLen;
            StrippedCodeLength = Length - startCodeLen;
            StrippedNalStart = StrippedCodeStart + 1;
            StrippedNalLength = StrippedCodeLength - 1;
        }

        /// <summary>
        /// Nalu info constructor
        /// </summary>
        /// <param name="nalType"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="startCodeLen"></param>
        public NaluInfo(byte nalType, int start, int end, int startCodeLen)
        {
            Initialize(nalType, start, end, startCodeLen);
        }
    }

    public static class NaluInfoHelper
    {
        /// <summary>
        /// Extract part of a frame.
        /// </summary>
        /// <param name="naluInfo"></param>
        /// <param name="frameBuffer"></param>
        /// <returns></returns>
        public static byte[] ExtractData(this NaluInfo naluInfo, ByteBuffer frameBuffer)
        {
            // Copies the NAL header and payload without the start code, relative to
            // frameBuffer.begin.
            var data = new byte[naluInfo.StrippedCodeLength];
            System.Buffer.BlockCopy(frameBuffer.data, frameBuffer.begin + naluInfo.StrippedCodeStart, data, 0, naluInfo.StrippedCodeLength);
            return data;
        }
    }
}
