using System;
using System.IO;

namespace VideoOS.Mobile.MP4Muxing.VideoParser.H265
{
    /// <summary>
    /// Parse a VPS, SPS or PPS unit from a RBSP stream.
    /// </summary>
    public class H265RbspParser : RbspParser
    {
        /// <summary>
        /// Initializes a new instance of the H265RbspParser class.
        /// </summary>
        public H265RbspParser(byte[] data, int startIndex, Func<byte[], byte[]> convertor)
            : base(data, startIndex, convertor)
        {

        }

        /// <summary>
        /// Read a NAL unit from the RBSP steram.
        /// </summary>
        public void ReadNalUnit(H265NalUnit nalUnit)
        {
            uint forbiddenZeroBit = this.ReadBit();
            if (forbiddenZeroBit != 0)
            {
                throw new InvalidDataException("forbidden_zero_bit of NAL Unit has value != 0");
            }

            // Together with the forbidden bit these read the two-byte H.265 NAL header: 1+6+6+3
            // bits.
            nalUnit.NalUnitType = (byte)this.ReadBits(6);
            nalUnit.NuhLayerId = (byte)this.ReadBits(6);
            nalUnit.NuhTempId = (byte)this.ReadBits(3);
        }

        /// <summary>
        /// Read a NAL unit from the RBSP stream, returning the read NAL unit.
        /// </summary>
        public H265NalUnit ReadNalUnit()
        {
            var nalUnit = new H265NalUnit();
            this.ReadNalUnit(nalUnit);
            return nalUnit;
        }
    }
}
