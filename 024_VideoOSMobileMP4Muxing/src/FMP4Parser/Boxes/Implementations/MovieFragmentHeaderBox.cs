/*
 * Reads, writes and sizes the single 32-bit sequence number of an "mfhd" box. All three operations
 * cover only that one field.
 */
using System.IO;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations
{
    public class MovieFragmentHeaderBox : FullBox
    {
        public uint SequenceNumber;

        public override bool CanHaveData
        {
            get { return true; }
        }

        public override uint DataSize
        {
            get { return GetDataSize(); }
        }

        public MovieFragmentHeaderBox()
        {
            BoxType = "mfhd";
        }

        protected override uint ParseData(byte[] buffer, uint startIndex, uint restInBoxSize)
        {
            uint readBytes = 0;
            
            ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref SequenceNumber);

            return readBytes;
        }

        protected override void WriteData(Stream stream)
        {
            stream.WriteUInt32(SequenceNumber);
        }

        /// <summary>
        /// The size is a fixed 4 bytes; unlike the time-based boxes, Version and flags do not
        /// change it.
        /// </summary>
        private uint GetDataSize()
        {
            return sizeof(uint);
        }
    }
}
