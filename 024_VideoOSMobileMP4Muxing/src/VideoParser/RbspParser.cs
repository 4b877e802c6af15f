using System;
using System.IO;

namespace VideoOS.Mobile.MP4Muxing.VideoParser
{
    public class RbspParser
    {
        readonly byte[] _bytes;
        uint _currentBit;

        /// <summary>
        /// Initializes a new instance of the RbspParser class.
        /// </summary>
        public RbspParser(byte[] data, int startIndex, Func<byte[], byte[]> convertor)
        {
            _bytes = data;
            // startIndex counts bytes. The convertor's output replaces the data afterwards, so the
            // bit offset must still make sense in the converted bytes.
            _currentBit = (uint)(startIndex * 8);
            if (convertor != null)
                _bytes = convertor(data);
        }

        /// <summary>
        /// Read the next bit from the NAL unit.
        /// </summary>
        public uint ReadBit()
        {
            uint thisByte = _currentBit / 8;
            uint nextBit = (_currentBit % 8) + 1;
            // Reading past the end throws EndOfStreamException and does not return 0.
            if (_bytes == null || thisByte >= (uint)_bytes.Length)
            {
                throw new EndOfStreamException("Read past the end of the NAL unit");
            }
            _currentBit++;
            var curByte = _bytes[thisByte];

            // Bits are read most significant first within each byte.
            return (uint)((curByte >> (8 - (int)nextBit)) & 1);
        }

        /// <summary>
        /// Read the next N bits from the NAL unit.
        /// </summary>
        public uint ReadBits(byte nBits)
        {
            uint retVal = 0;
            for (var i = 0; i < nBits; i++)
            {
                // The first bit read becomes the highest bit of the result.
                retVal |= ReadBit() << ((nBits - i) - 1);
            }

            return retVal;
        }

        /// <summary>
        /// Read the next exponent golomb (ue(v)) code from the NAL Unit.
        /// </summary>
        public uint ReadUe()
        {
            return (uint)this.ReadExponentialGolombCode();
        }

        /// <summary>
        /// Read signed exponent golomb (se(v)) code from the NAL Unit.
        /// </summary>
        public int ReadSe()
        {
            // Codes 1, 2, 3, 4 map to 1, -1, 2, -2; code 0 stays 0.
            int ret = this.ReadExponentialGolombCode();
            if ((ret & 0x1) == 0)
            {
                ret >>= 1;
                ret = -ret;
            }
            else
            {
                ret = (ret + 1) / 2;
            }

            return ret;
        }

        /// <summary>
        /// Read exponent golomb code from the NAL.
        /// </summary>
        public int ReadExponentialGolombCode()
        {
            // Starts at -1 because the loop also counts the terminating 1 bit. Bits 00101 give two
            // leading zeros, result 0b101 - 1 = 4.
            int leadingZeroBits = -1;
            for (uint b = 0; b == 0; leadingZeroBits++)
                b = this.ReadBit();

            int result = (1 << leadingZeroBits);
            for (int i = leadingZeroBits - 1; i >= 0; i--)
                result |= (int)this.ReadBit() << i;

            result--;
            return result;
        }
    }
}
