using System;
using System.IO;

namespace VideoOS.Mobile.MP4Muxing.VideoParser.H264
{
    /// <summary>
    /// Parse a SPS or PPS unit from a RBSP stream.
    /// Auto-discard emulation prevention bytes if such are wanted.
    /// </summary>
    public class H264RbspParser : RbspParser
    {
        /// <summary>
        /// Initializes a new instance of the H264RbspParser class.
        /// </summary>
        public H264RbspParser(byte[] data, int startIndex, Func<byte[], byte[]> convertor)
            : base(data, startIndex, convertor)
        {

        }

        /// <summary>
        /// Read a NAL unit from the RBSP steram.
        /// </summary>
        public void ReadNalUnit(H264NalUnit nalUnit)
        {
            uint forbiddenZeroBit = this.ReadBit();
            if (forbiddenZeroBit != 0)
            {
                throw new InvalidDataException("forbidden_zero_bit of NAL Unit has value != 0");
            }

            // Reads the one-byte H.264 NAL header: forbidden bit, 2-bit ref idc, 5-bit type.
            nalUnit.NalRefIdc = (byte)this.ReadBits(2);
            nalUnit.NalUnitType = (byte)this.ReadBits(5);
        }

        /// <summary>
        /// Read a NAL unit from the RBSP stream, returning the read NAL unit.
        /// </summary>
        public H264NalUnit ReadNalUnit()
        {
            var nalUnit = new H264NalUnit();
            this.ReadNalUnit(nalUnit);
            return nalUnit;
        }
    }
}
