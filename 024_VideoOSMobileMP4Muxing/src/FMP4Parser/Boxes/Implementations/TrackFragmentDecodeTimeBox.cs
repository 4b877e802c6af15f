/*
 * Handles the single base decode time of a "tfdt" box. It is stored as 8 bytes when Version is 1
 * and 4 bytes otherwise, and the field itself is always 64-bit. Parse, write and size all branch
 * on the same Version test.
 */
using System.IO;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations
{
    public class TrackFragmentDecodeTimeBox : FullBox
    {
        public ulong BaseMediaDecodeTime;

        public override bool CanHaveData
        {
            get { return true; }
        }

        public override uint DataSize
        {
            get { return GetDataSize(); }
        }

        public TrackFragmentDecodeTimeBox()
        {
            BoxType = "tfdt";
        }

        protected override uint ParseData(byte[] buffer, uint startIndex, uint restInBoxSize)
        {
            uint readBytes = 0;
            if (Version == 1)
            {
                ParseUInt64(buffer, startIndex, restInBoxSize, ref readBytes, ref BaseMediaDecodeTime);
            }
            else
            {
                uint tmp = 0;
                ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref tmp);
                BaseMediaDecodeTime = tmp;
            }
            return readBytes;
        }

        protected override void WriteData(Stream stream)
        {
            if (Version == 1)
            {
                stream.WriteUInt64(BaseMediaDecodeTime);
            }
            else
            {
                // Only the low 32 bits are written here. A BaseMediaDecodeTime above uint.MaxValue
                // needs Version 1 to come out intact.
                stream.WriteUInt32((uint) BaseMediaDecodeTime);
            }
        }

        private uint GetDataSize()
        {
            // 2*sizeof(uint) equals the 8 bytes of the Version 1 value. Otherwise the size is 4.
            return (uint) (Version == 1 ? 2*sizeof (uint) : sizeof (uint));
        }
    }
}
