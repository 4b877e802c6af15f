/*
 * Holds the fields that every visual sample entry shares, after the 8 bytes SampleEntry handles,
 * which are six reserved bytes and DataReferenceIndex. ParseData and WriteData run the base step
 * first and then 70 bytes in a fixed order, so DataSize is 8 + 70 = 78. The pre-defined and
 * reserved fields are protected so that subclasses such as Avc1Entry can give them names.
 * CanHaveChildren allows configuration boxes to live in Children, as HevcSampleEntry does.
 */
using System.IO;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations.SampleEntries
{
    /// <summary>
    /// ISO/IEC 14496-12:2012 - 12.1.3.2 Definition
    /// </summary>
    public class VisualSampleEntry : SampleEntry
    {
        protected ushort _predefined0; // 16 uint
        protected ushort _reserved0; // 16 uint
        /// <summary>
        /// Three 32-bit fields kept as an array so that subclasses can address each one by index.
        /// </summary>
        protected readonly uint[] _predefined1 = { 0, 0, 0 }; // 32, 32, 32 uint
        public ushort Width; // size in pixels
        public ushort Height; // size in pixels
        /// <summary>
        /// Each resolution is split into an integer half and a fraction half of one 16.16 value.
        /// The defaults 72 and 0 together mean 72.0.
        /// </summary>
        public ushort HorizontalResolution = 72; // 16.16 fixed point
        public ushort HorizontalResolutionFraction = 0; // 16.16 fixed point
        public ushort VerticalResolution = 72; // 16.16 fixed point
        public ushort VerticalResolutionFraction = 0; // 16.16 fixed point
        protected uint _reserved1; // 32 uint
        public ushort FrameCount = 1; // 16 uint
        /// <summary>
        /// Always written as exactly 32 bytes, whatever the name length. CompressorNameString
        /// converts it to and from text.
        /// </summary>
        public readonly byte[] CompressorName = new byte[32]; // one byte for count and 31 bytes for string
        public ushort Depth = 0x18; // 16 uint
        /// <summary>
        /// Avc1Entry exposes this as a signed value, so the default reads as -1.
        /// </summary>
        protected ushort _predefined2 = 0xFFFF; // 16 uint

        public VisualSampleEntry(string boxType) : base(boxType)
        {
        }

        #region Parse

        protected override uint ParseData(byte[] buffer, uint startIndex, uint restInBoxSize)
            {
            // readBytes continues from the 8 bytes the base read, so every later field lands at
            // the right offset.
            uint readBytes = base.ParseData(buffer, startIndex, restInBoxSize);
            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref _predefined0);
            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref _reserved0);
            // Reads 3 × 4 = 12 bytes straight into the array.
            for (int i = 0; i < _predefined1.Length; i++)
            {
                ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref _predefined1[i]);
            }
            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref Width);
            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref Height);
            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref HorizontalResolution);
            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref HorizontalResolutionFraction);
            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref VerticalResolution);
            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref VerticalResolutionFraction);
            ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref _reserved1);
            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref FrameCount);
            // Reads exactly 32 bytes into the existing array, since its length sets the count.
            ParseByteArray(buffer, startIndex, restInBoxSize, ref readBytes, CompressorName);
            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref Depth);
            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref _predefined2);

            return readBytes;
        }

        #endregion

        #region Write

        protected override void WriteData(Stream stream)
        {
            base.WriteData(stream);
            stream.WriteUInt16(_predefined0);
            stream.WriteUInt16(_reserved0);
            foreach (var value in _predefined1)
            {
                stream.WriteUInt32(value);
            }
            stream.WriteUInt16(Width);
            stream.WriteUInt16(Height);
            stream.WriteUInt16(HorizontalResolution);
            stream.WriteUInt16(HorizontalResolutionFraction);
            stream.WriteUInt16(VerticalResolution);
            stream.WriteUInt16(VerticalResolutionFraction);
            stream.WriteUInt32(_reserved1);
            stream.WriteUInt16(FrameCount);
            stream.Write(CompressorName);
            stream.WriteUInt16(Depth);
            stream.WriteUInt16(_predefined2);
        }

        #endregion

        #region DataSize

        public override uint DataSize => base.DataSize + GetDataSize();

        private uint GetDataSize()
        {
            // The entries are, in order: _predefined0, _reserved0, the three pre-defined words,
            // Width, Height, the horizontal and vertical resolution pairs (4 each), _reserved1,
            // FrameCount, CompressorName, Depth and _predefined2. They sum to 70.
            uint size = 0;
            size += 2; // 16 uint
            size += 2; // 16 uint
            size += 3 * 4; // 3x 32 uint
            size += 2; // 16 uint
            size += 2; // 16 uint
            size += 4; // 32 uint
            size += 4; // 32 uint
            size += 4; // 32 uint
            size += 2; // 16 uint
            size += 32; // 32 bytes
            size += 2; // 16 uint
            size += 2; // 16 uint
            return size;
        }

        #endregion

        public override bool CanHaveChildren => true;

        public string CompressorNameString
        {
            get => BoxStringConvertor.FixedArrayToString(CompressorName);
            set => BoxStringConvertor.WriteToFixedArray(value, CompressorName);
        }
    }
}
