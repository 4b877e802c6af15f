/*
 * Holds the values of an "mdhd" box and moves them between a byte buffer, a stream and a computed
 * byte count. Version picks the layout: 1 stores creation time, modification time and duration as
 * 64-bit values, and any other value stores them as 32-bit values. ParseData, WriteData and
 * GetDataSize each branch on that same test, so the count they report matches the bytes they
 * handle. The DateTime and TimeSpan properties convert the raw fields through BoxTimeConvertor.
 * The duration conversion reads TimeScale, so TimeScale must be set first.
 */
using System.IO;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations
{
    public class MediaHeaderBox : FullBox
    {
        public ulong CreationTime;
        public ulong ModificationTime;
        public uint TimeScale;
        public ulong Duration;
        public ushort LanguageCode;
        /// <summary>
        /// Not exposed publicly, but kept so the two bytes read by ParseData are written back
        /// unchanged by WriteData.
        /// </summary>
        private ushort _predefined;

        public MediaHeaderBox()
        {
            BoxType = "mdhd";
        }

        public override uint DataSize
        {
            get { return GetDataSize(); }
        }

        protected override uint ParseData(byte[] buffer, uint startIndex, uint restInBoxSize)
        {
            uint readBytes = 0;

            // Version must already hold the box's version when this runs, because it decides the
            // width of three fields and therefore where every later field starts.
            if (Version == 1)
            {
                ParseUInt64(buffer, startIndex, restInBoxSize, ref readBytes, ref CreationTime);
                ParseUInt64(buffer, startIndex, restInBoxSize, ref readBytes, ref ModificationTime);
                ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref TimeScale);
                ParseUInt64(buffer, startIndex, restInBoxSize, ref readBytes, ref Duration);
            }
            else
            {
                // The 32-bit values are read into one scratch variable and widened into the 64-bit
                // fields, so callers see the same field types whatever the version.
                uint tmp = 0;
                ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref tmp);
                CreationTime = tmp;
                ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref tmp);
                ModificationTime = tmp;
                ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref TimeScale);
                ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref tmp);
                Duration = tmp;
            }
            // These two 16-bit fields follow in both layouts and are read after the
            // version-dependent block.
            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref LanguageCode);
            ParseUInt16(buffer, startIndex, restInBoxSize, ref readBytes, ref _predefined);

            // The count returned equals GetDataSize for the same Version, provided the helpers
            // advance readBytes by each field's width.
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
                // In this layout only the low 32 bits of each 64-bit field are written. For
                // example, a Duration of 0x100000000 is written as 0, so larger values need
                // Version 1.
                stream.WriteUInt32((uint) CreationTime);
                stream.WriteUInt32((uint) ModificationTime);
                stream.WriteUInt32(TimeScale);
                stream.WriteUInt32((uint) Duration);
            }
            stream.WriteUInt16(LanguageCode);
            stream.WriteUInt16(_predefined);
        }

        /// <summary>
        /// Adds up the same fields in the same order as ParseData and WriteData. Version 1 gives
        /// 8+8+4+8+2+2 = 32 bytes, and any other version gives 4*4+2+2 = 20 bytes.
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
            dataSize += sizeof (ushort);
            dataSize += sizeof (ushort);
            return dataSize;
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
        /// Both directions use the current TimeScale. Changing TimeScale afterwards changes the
        /// TimeSpan read back without touching Duration.
        /// </summary>
        public System.TimeSpan DurationTimeSpan
        {
            get { return BoxTimeConvertor.FromBoxDuration(Duration, TimeScale); }
            set { Duration = BoxTimeConvertor.ToBoxDuration(value, TimeScale); }
        }
    }
}
