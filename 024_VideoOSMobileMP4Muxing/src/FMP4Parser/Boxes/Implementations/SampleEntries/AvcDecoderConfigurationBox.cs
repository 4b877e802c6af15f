/*
 * Reads and writes the AVC decoder configuration record as box 'avcC'. The layout is six
 * single-byte fields, then one SPS as a 16-bit length plus its bytes, a PPS count byte, and one
 * PPS as a 16-bit length plus its bytes. The packed bytes _nalUnitSize and _spsEntryCount keep
 * their reserved high bits set to ones and are exposed through NalUnitSize and SpsEntryCount. The
 * SpsData and PpsData setters keep the stored lengths in step with the arrays. That way ParseData,
 * WriteData and GetDataSize all cover the same bytes.
 */
using System.IO;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations.SampleEntries
{
    /// <summary>
    /// ISO/IEC 14496-15:2010(E) - 5.2.4.1.1 Syntax
    /// </summary>
    public class AvcDecoderConfigurationBox : Box
    {
        /// <summary>
        /// Starts at 1 for new boxes, and ParseData overwrites it with the byte read from the
        /// buffer.
        /// </summary>
        public byte ConfigurationVersion = 1;
        public byte AvcProfileIndication;
        public byte ProfileCompatibility;
        public byte AvcLevelIndication;
        private byte _nalUnitSize = 0xFF; // actual NAL unit length (usually 4 bytes): NalUnitSize = (_nalUnitSize & 0x03) + 1;

        private byte _spsEntryCount = 0xE0; // actual SPS entires: SpsEntryCount = _spsEntryCount & 0x1F;
        /// <summary>
        /// The SPS length that is written to the stream. ParseData and the SpsData setter update
        /// it.
        /// </summary>
        private ushort _spsSize;
        private byte[] _spsData;
        public byte PpsEntryCount;
        private ushort _ppsSize;
        private byte[] _ppsData;

        public AvcDecoderConfigurationBox()
        {
            BoxType = "avcC";
        }

        #region Parse

        protected override uint ParseData(byte[] buffer, uint startIndex, uint restInBoxSize)

        {
            uint readBytes = 0;
            ParseUInt8(buffer, startIndex, restInBoxSize, ref readBytes, ref ConfigurationVersion);
            ParseUInt8(buffer, startIndex, restInBoxSize, ref readBytes, ref AvcProfileIndication);
            ParseUInt8(buffer, startIndex, restInBoxSize, ref readBytes, ref ProfileCompatibility);
            ParseUInt8(buffer, startIndex, restInBoxSize, ref readBytes, ref AvcLevelIndication);
            ParseUInt8(buffer, startIndex, restInBoxSize, ref readBytes, ref _nalUnitSize);
            ParseUInt8(buffer, startIndex, restInBoxSize, ref readBytes, ref _spsEntryCount);

            // Reads the 16-bit length first, then exactly that many bytes. A length of 0 reads no
            // payload.
            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref _spsSize);
            ParseData(buffer, startIndex, restInBoxSize, ref readBytes, _spsSize, ref _spsData);

            ParseUInt8(buffer, startIndex, restInBoxSize, ref readBytes, ref PpsEntryCount);

            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref _ppsSize);
            ParseData(buffer, startIndex, restInBoxSize, ref readBytes, _ppsSize, ref _ppsData);

            return readBytes;
        }

        /// <summary>
        /// Allocates a new array only when size is above zero. With size 0 the field keeps its
        /// earlier value, which is null on a new box, and readBytes does not move.
        /// </summary>
        private void ParseData(byte[] buffer, uint startIndex, uint restInBoxSize, ref uint readBytes, ushort size,
            ref byte[] data)
        {
            if (size > 0)
            {
                data = new byte[size];
                ParseByteArray(buffer, startIndex, restInBoxSize, ref readBytes, data);
            }
        }

        #endregion

        #region Write

        protected override void WriteData(Stream stream)
        {
            stream.WriteByte(ConfigurationVersion);
            stream.WriteByte(AvcProfileIndication);
            stream.WriteByte(ProfileCompatibility);
            stream.WriteByte(AvcLevelIndication);
            stream.WriteByte(_nalUnitSize);
            stream.WriteByte(_spsEntryCount);
            // The length field is always written. When the data is null the setter has left it at
            // 0, so only those two bytes go out.
            stream.WriteUInt16(_spsSize);
            if (_spsData != null) stream.Write(_spsData);
            stream.WriteByte(PpsEntryCount);
            stream.WriteUInt16(_ppsSize);
            if (_ppsData != null) stream.Write(_ppsData);
        }

        #endregion

        #region DataSize

        public byte NalUnitSize
        {
            get => (byte)((_nalUnitSize & 0x03) + 1);
            // The stored value is the length minus one in the low two bits, under six reserved
            // one-bits. For example, setting 4 gives (3 & 0x03) | 0xFC = 0xFF, and the getter
            // returns 3 + 1 = 4. Setting 2 stores 0xFD. Read-back values are always in the range 1
            // to 4.
            set => _nalUnitSize = (byte)(((value - 1) & 0x03) | 0xFC);
        }

        public byte SpsEntryCount
        {
            get => (byte)(_spsEntryCount & 0x1F);
            // The count occupies the low five bits, and the top three bits are forced to one. For
            // example, setting 1 stores 0xE1, and the default 0xE0 reads as 0.
            set => _spsEntryCount = (byte)((value & 0x1F) | 0xE0);
        }

        public byte[] SpsData
        {
            get => _spsData;
            set
            {
                _spsData = value;
                // The stored length is the array length cast to 16 bits, so it matches the data
                // only for arrays of up to 65535 bytes.
                _spsSize = value == null ? (ushort) 0 : (ushort) value.Length;
            }
        }

        public byte[] PpsData
        {
            get => _ppsData;
            set
            {
                _ppsData = value;
                _ppsSize = value == null ? (ushort)0 : (ushort)value.Length;
            }
        }

        public override bool CanHaveData => true;

        public override uint DataSize => GetDataSize();

        private uint GetDataSize()

        {
            uint size = 0;

            // The six leading bytes are the four public bytes plus _nalUnitSize and
            // _spsEntryCount. For a 25-byte SPS and a 4-byte PPS the total is 6 + 2 + 25 + 1 + 2 +
            // 4 = 40.
            size += 6; //  size in bytes until spsSize field 
            size += 2; // spsSize field 
            if (_spsData != null) size += (uint) _spsData.Length; // sps data
            size++; // ppsEntryCount field 
            size += 2; // PpsSize field 
            if (_ppsData != null) size += (uint) _ppsData.Length; // pps data 

            return size;
        }

        #endregion
    }

}
