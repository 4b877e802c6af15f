/*
 * Reads and writes the HEVC decoder configuration record as box 'hvcC': a fixed 23-byte head of
 * packed fields followed by a list of NalUnitArray entries. Private byte and ushort fields hold
 * the wire form, reserved bits included, so ParseData and WriteData copy them byte for byte. The
 * properties further down pull the bit fields out of those bytes, or set them, with masks and
 * shifts. When parsing, the array-count byte sets how many NalUnitArray objects are parsed. When
 * writing, the count comes from the current list, and GetDataSize sums the same pieces that
 * WriteData emits.
 */
using System.Collections.Generic;
using System.IO;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations.SampleEntries
{
    /// <summary>
    /// ISO/IEC 14496-15:2017(E) - 8.3.3.1.2 Syntax
    /// </summary>
    public class HevcDecoderConfigurationBox : GenericDataBox
    {
        /// <summary>
        /// Values of the two-bit parallelism field, which sits in the low bits of _parallelismType.
        /// </summary>
        public enum ParallelismType
        {
            Unknown = 0,
            SliceBased = 1,
            TileBased = 2,
            EntropyCoding = 3
        }

        public enum ConstantFrameRate
        {
            Unknown = 0,
            Yes = 1,
            YesToTempLayer = 2
        }

        public enum TemporalLayers
        {
            Unknown = 0,
            No = 1,
            Layers2 = 2,
            Layers3 = 3,
            Layers4 = 4,
            Layers5 = 5,
            Layers6 = 6,
            Layers7 = 7
        }

        public enum TemporalIdNested
        {
            No = 0,
            Yes = 1
        }

        /// <summary>
        /// Each value is the NAL length-prefix size minus one, so FourBytes (3) means four-byte
        /// prefixes.
        /// </summary>
        public enum NalUnitLenSize
        {
            OneByte = 0,
            TwoBytes = 1,
            ThreeBytes = 2,
            FourBytes = 3
        }

        public byte ConfigurationVersion = 1;
        private byte _profileSpaceIdcTear; // general_profile_space:2, general_tier_flag:1 , general_profile_idc:5
        public readonly byte[] ConstraintIndicatorFlags = new byte[6]; // 48 bit
        public uint ProfileCompatibilityFlags;
        public byte LevelIdc; // general_level_idc
        private ushort _minSpatialSegmentIdc; // reserved : 4, min_spatial_segmentation_idc: 12
        private byte _parallelismType; // reserved: 6, parallelismType: 2
        private byte _chromaFormat; // reserved:6, chroma_format_idc:2
        private byte _bitDepthLumaMinus8; // reserved:5, bit_depth_luma_minus8:3
        private byte _bitDepthChromaMinus8; // reserved: 5, bit_depth_chroma_minus8:3
        public ushort AvgFrameRate;
        private byte _constFpsTempLayersAndLen; // constantFrameRate:2, numTemporalLayers:3,temporalIdNested:1, lengthSizeMinusOne:2

        public override uint DataSize => GetDataSize();

        public HevcDecoderConfigurationBox()
        {
            BoxType = "hvcC";
        }

        #region Parse

        protected override uint ParseData(byte[] buffer, uint startIndex, uint restInBoxSize)
        {
            uint readBytes = 0;
            ParseUInt8(buffer, startIndex, restInBoxSize, ref readBytes, ref ConfigurationVersion);
            ParseUInt8(buffer, startIndex, restInBoxSize, ref readBytes, ref _profileSpaceIdcTear);
            ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref ProfileCompatibilityFlags);
            // Fills the fixed 6-byte array in place, which advances readBytes by exactly 6.
            ParseByteArray(buffer, startIndex, restInBoxSize, ref readBytes, ConstraintIndicatorFlags);
            ParseUInt8(buffer, startIndex, restInBoxSize, ref readBytes, ref LevelIdc);
            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref _minSpatialSegmentIdc);
            ParseUInt8(buffer, startIndex, restInBoxSize, ref readBytes, ref _parallelismType);
            ParseUInt8(buffer, startIndex, restInBoxSize, ref readBytes, ref _chromaFormat);
            ParseUInt8(buffer, startIndex, restInBoxSize, ref readBytes, ref _bitDepthLumaMinus8);
            ParseUInt8(buffer, startIndex, restInBoxSize, ref readBytes, ref _bitDepthChromaMinus8);
            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref AvgFrameRate);
            ParseUInt8(buffer, startIndex, restInBoxSize, ref readBytes, ref _constFpsTempLayersAndLen);
            // The count is held only in this local, because NumOfArrays is always derived from the
            // list.
            byte numOfArrays = 0;
            ParseUInt8(buffer, startIndex, restInBoxSize, ref readBytes, ref numOfArrays);
            for (int i = 0; i < numOfArrays; i++)
            {
                var unitList = new NalUnitArray();
                // Each array parses from the current offset with the bytes still left in the box,
                // and its returned byte count moves readBytes on. For example, after the 23 fixed
                // bytes, a 29-byte array leaves readBytes at 52 for the next array.
                readBytes += unitList.ParseData(buffer, startIndex + readBytes, restInBoxSize - readBytes);
                // Parsed arrays are appended after any arrays already in the list.
                _nalUnitArrays.Add(unitList);
            }

            return readBytes;
        }

        #endregion

        #region Write

        protected override void WriteData(Stream stream)
        {
            stream.WriteByte(ConfigurationVersion);
            stream.WriteByte(_profileSpaceIdcTear);
            stream.WriteUInt32(ProfileCompatibilityFlags);
            stream.Write(ConstraintIndicatorFlags);
            stream.WriteByte(LevelIdc);
            stream.WriteUInt16(_minSpatialSegmentIdc);
            stream.WriteByte(_parallelismType);
            stream.WriteByte(_chromaFormat);
            stream.WriteByte(_bitDepthLumaMinus8);
            stream.WriteByte(_bitDepthChromaMinus8);
            stream.WriteUInt16(AvgFrameRate);
            stream.WriteByte(_constFpsTempLayersAndLen);
            // Writes the list count as it is now, so arrays added through NalUnitArrays after
            // parsing are counted and written.
            stream.WriteByte(NumOfArrays);
            foreach (var array in _nalUnitArrays)
            {
                array.WriteData(stream);
            }
        }

        #endregion

        #region DataSize

        protected uint GetDataSize()

        {
            // The 23 bytes are 1 + 1 + 4 + 6 + 1 + 2 + 1 + 1 + 1 + 1 + 2 + 1, plus 1 for the
            // array-count byte that WriteData emits.
            uint size = 23; // fixed size
            foreach (var array in _nalUnitArrays)
            {
                size += array.GetDataSize();
            }

            return size;
        }

        public byte ProfileSpace
        {
            // The byte holds profile space in bits 7 and 6, the tier flag in bit 5, and the
            // profile idc in bits 4 to 0. For example, 0x41 gives ProfileSpace 1, TierFlag 0 and
            // ProfileIdc 1. Each setter clears only its own bits and keeps the others.
            get => (byte)(_profileSpaceIdcTear >> 6);
            set => _profileSpaceIdcTear = (byte)((_profileSpaceIdcTear & 0x3F) | (value << 6));
        }

        public byte TierFlag
        {
            get => (byte)((_profileSpaceIdcTear >> 5) & 0x01);
            set => _profileSpaceIdcTear = (byte)((_profileSpaceIdcTear & 0xDF) | ((value & 0x01) << 5));
        }

        public byte ProfileIdc
        {
            get => (byte)(_profileSpaceIdcTear & 0x1F);
            set => _profileSpaceIdcTear = (byte)((_profileSpaceIdcTear & 0xE0) | (value & 0x1F));
        }

        public ushort MinSpatialSegmentIdc
        {
            get => (ushort)(_minSpatialSegmentIdc & 0x0FFF);
            // The getter keeps only the low 12 bits. The setter forces the four reserved high bits
            // to one, so setting 0 stores 0xF000.
            set => _minSpatialSegmentIdc = (ushort)(0xF000 | value);
        }

        public ParallelismType ParallelismTypeValue
        {
            get => (ParallelismType)(_parallelismType & 0x03);
            // The value is ORed under six reserved one-bits. For example, TileBased stores 0xFE.
            set => _parallelismType = (byte)(0xFC | ((byte)value));
        }

        public byte ChromaFormat
        {
            get => (byte)(_chromaFormat & 0x03);
            set => _chromaFormat = (byte)(0xFC | value);
        }

        public byte BitDepthLumaMinus8
        {
            get => (byte)(_bitDepthLumaMinus8 & 0x07);
            // The value goes into the low three bits under five reserved one-bits. For example, 2
            // (10-bit luma) stores 0xFA.
            set => _bitDepthLumaMinus8 = (byte)(0xF8 | value);
        }

        public byte BitDepthChromaMinus8
        {
            get => (byte)(_bitDepthChromaMinus8 & 0x07);
            set => _bitDepthChromaMinus8 = (byte)(0xF8 | value);
        }

        public ConstantFrameRate ConstantFrameRateValue
        {
            // The shared byte packs constant frame rate in bits 7 and 6, the temporal layer count
            // in bits 5 to 3, the nested flag in bit 2, and the length size in bits 1 and 0. For
            // example, 0x0F decodes to Unknown, No, Yes and FourBytes.
            get => (ConstantFrameRate)(((_constFpsTempLayersAndLen >> 6) & 0x03));
            set => _constFpsTempLayersAndLen = (byte)((_constFpsTempLayersAndLen & 0x3F) | (((byte)value & 0x03) << 6));
        }

        public TemporalLayers NumTemporalLayers
        {
            get => (TemporalLayers)(((_constFpsTempLayersAndLen >> 3) & 0x07));
            set => _constFpsTempLayersAndLen = (byte)((_constFpsTempLayersAndLen & 0xC7) | (((byte)value & 0x07) << 3));
        }

        public TemporalIdNested TemporalIdNestedValue
        {
            get => (TemporalIdNested)(((_constFpsTempLayersAndLen >> 2) & 0x01));
            set => _constFpsTempLayersAndLen = (byte)((_constFpsTempLayersAndLen & 0xFB) | (((byte)value & 0x01) << 2));
        }

        public NalUnitLenSize LengthSizeMinusOne
        {
            get => (NalUnitLenSize)((_constFpsTempLayersAndLen & 0x03));
            set => _constFpsTempLayersAndLen = (byte)((_constFpsTempLayersAndLen & 0xFC) | ((byte)value & 0x03));
        }

        private readonly List<NalUnitArray> _nalUnitArrays = new List<NalUnitArray>();

        /// <summary>
        /// The list count cast to one byte, which is the width of the count field written by
        /// WriteData.
        /// </summary>
        public byte NumOfArrays => (byte)_nalUnitArrays.Count;

        /// <summary>
        /// Exposes the live list, so arrays added here are parsed into, written, and included in
        /// GetDataSize.
        /// </summary>
        public IList<NalUnitArray> NalUnitArrays => _nalUnitArrays;

        #endregion
    }



}
