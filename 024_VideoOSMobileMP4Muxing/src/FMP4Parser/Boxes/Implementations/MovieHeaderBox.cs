/*
 * Holds the values of an "mvhd" box and moves them between a byte buffer, a stream and a computed
 * byte count. The first four fields switch between 64-bit and 32-bit storage on Version, as in the
 * media header. After them comes a fixed-size tail: rate, volume, reserved words, a nine-entry
 * matrix, predefined words and the next track id. ParseData, WriteData and GetDataSize walk that
 * tail in the same order with the same widths, so any field added or moved has to change in all
 * three. Fields that are not parsed still carry their initializer values into WriteData.
 */
using System.IO;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations
{
    public class MovieHeaderBox : FullBox
    {
        public ulong CreationTime;
        public ulong ModificationTime;
        public uint TimeScale;
        public ulong Duration;
        /// <summary>
        /// Rate and RateFraction are stored as separate 16-bit parts, and Volume and VolumeFraction
        /// as separate bytes. The defaults give an integer part of 1 and a fraction of 0 when
        /// nothing is parsed.
        /// </summary>
        public ushort Rate = 1;
        public ushort RateFraction;
        public byte Volume = 1;
        public byte VolumeFraction;
        private ushort _reserved16;
        /// <summary>
        /// These arrays are readonly with fixed lengths. ParseData fills their elements in place by
        /// ref, so the lengths here decide how many words are read, written and counted.
        /// </summary>
        private readonly uint[] _reserved2X32 = new uint[2];
        /// <summary>
        /// These values are written as-is for a box that is built rather than parsed, and parsing
        /// overwrites them.
        /// </summary>
        private readonly uint[] _matrix = new uint[9] {0x00010000, 0, 0, 0, 0x00010000, 0, 0, 0, 0x40000000};
        private readonly uint[] _predefined = new uint[6];
        public uint NextTrackId;

        public MovieHeaderBox()
        {
            BoxType = "mvhd";
        }

        public override uint DataSize
        {
            get { return GetDataSize(); }
        }

        protected override uint ParseData(byte[] buffer, uint startIndex, uint restInBoxSize)
        {
            uint readBytes = 0;
            // Version must be known before this point, because it decides the width of the first
            // four fields and so the offset of everything after them.
            if (Version == 1)
            {
                ParseUInt64(buffer, startIndex, restInBoxSize, ref readBytes, ref CreationTime);
                ParseUInt64(buffer, startIndex, restInBoxSize, ref readBytes, ref ModificationTime);
                ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref TimeScale);
                ParseUInt64(buffer, startIndex, restInBoxSize, ref readBytes, ref Duration);
            }
            else
            {
                uint tmp = 0;
                ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref tmp);
                CreationTime = tmp;
                ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref tmp);
                ModificationTime = tmp;
                ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref TimeScale);
                ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref tmp);
                Duration = tmp;
            }
            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref Rate);
            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref RateFraction);
            ParseUInt8(buffer, startIndex, restInBoxSize, ref readBytes, ref Volume);
            ParseUInt8(buffer, startIndex, restInBoxSize, ref readBytes, ref VolumeFraction);
            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref _reserved16);
            // Each loop bound comes from the array's own length, so the reserved, matrix and
            // predefined word counts stay consistent with WriteData and GetDataSize.
            for (int i = 0; i < _reserved2X32.Length; i++)
                ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref _reserved2X32[i]);
            for (int i = 0; i < _matrix.Length; i++)
                ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref _matrix[i]);
            for (int i = 0; i < _predefined.Length; i++)
                ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref _predefined[i]);
            ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref NextTrackId);
            return readBytes;
        }

        protected override void WriteData(Stream stream)
        {
            if (Version == 1)
            {
                stream.WriteUInt64(CreationTime);
                stream.WriteUInt64(ModificationTime);
                stream.WriteUInt32(TimeScale);
                stream.WriteUInt64(Duration);
            }
            else
            {
                stream.WriteUInt32((uint) CreationTime);
                stream.WriteUInt32((uint) ModificationTime);
                stream.WriteUInt32(TimeScale);
                stream.WriteUInt32((uint) Duration);
            }

            // The tail is written in exactly the parse order: rate parts, volume bytes, a 16-bit
            // reserved word, then the arrays and NextTrackId.
            stream.WriteUInt16(Rate);
            stream.WriteUInt16(RateFraction);
            stream.WriteByte(Volume);
            stream.WriteByte(VolumeFraction);
            stream.WriteUInt16(_reserved16);
            for (int i = 0; i < _reserved2X32.Length; i++)
                stream.WriteUInt32(_reserved2X32[i]);
            for (int i = 0; i < _matrix.Length; i++)
                stream.WriteUInt32(_matrix[i]);
            for (int i = 0; i < _predefined.Length; i++)
                stream.WriteUInt32(_predefined[i]);
            stream.WriteUInt32(NextTrackId);
        }

        /// <summary>
        /// Version 1 totals 28 bytes for the time block plus an 80-byte tail, giving 108; any other
        /// version gives 16 + 80 = 96.
        /// </summary>
        private uint GetDataSize()
        {
            uint dataSize = 0;
            if (Version == 1)
            {
                dataSize += sizeof (ulong);
                dataSize += sizeof (ulong);
                dataSize += sizeof (uint);
                dataSize += sizeof (ulong);
            }
            else
            {
                dataSize += sizeof (uint);
                dataSize += sizeof (uint);
                dataSize += sizeof (uint);
                dataSize += sizeof (uint);
            }
            // This one 4-byte term covers both 16-bit rate parts together.
            dataSize += sizeof (uint);
            // The two volume bytes plus the 16-bit reserved word add up to 4 bytes.
            dataSize += sizeof (byte) + sizeof (byte) + sizeof (ushort);
            dataSize += sizeof (uint)*2;
            dataSize += (uint) (sizeof (uint)*_matrix.Length);
            dataSize += (uint) (sizeof (uint)*_predefined.Length);
            dataSize += sizeof (uint);
            return dataSize;
        }

        /// <summary>
        /// Returns the live array rather than a copy, so edits through this property change what
        /// WriteData emits.
        /// </summary>
        public uint[] Matrix
        {
            get { return _matrix; }
        }

        public System.DateTime CreationDateTime
        {
            get { return BoxTimeConvertor.FromBoxTime(CreationTime); }
            set { CreationTime = BoxTimeConvertor.ToBoxTime(value); }
        }

        public System.DateTime ModificationDateTime
        {
            get { return BoxTimeConvertor.FromBoxTime(ModificationTime); }
            set { ModificationTime = BoxTimeConvertor.ToBoxTime(value); }
        }

        /// <summary>
        /// The conversion uses the current TimeScale, so set TimeScale before assigning a TimeSpan.
        /// </summary>
        public System.TimeSpan DurationTimeSpan
        {
            get { return BoxTimeConvertor.FromBoxDuration(Duration, TimeScale); }
            set { Duration = BoxTimeConvertor.ToBoxDuration(value, TimeScale); }
        }
    }
}
