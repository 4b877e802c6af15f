/*
 * Handles an "stsz" box, which stores either one size shared by every sample or a table of
 * per-sample sizes. A nonzero SampleSize means no table: the count is kept from parsing, and
 * SampleSizes is neither read nor written. A zero SampleSize means the table lives in SampleSizes,
 * and the count written is the list's length.
 */
using System.Collections.Generic;
using System.IO;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations
{
    public class SampleSizeBox : FullBox
    {
        public uint SampleSize;

        private uint _parsedSampleCount;

        public override uint DataSize
        {
            get
            {
                // The two leading words are SampleSize and the count. With a table of 3 sizes this
                // gives 8 + 3*4 = 20 bytes; with a shared size it stays 8.
                uint dataSize = 2 * sizeof (uint);
                if (SampleSize == 0)
                {
                    dataSize += (uint) (SampleSizes.Count*sizeof (uint));
                }
                return dataSize;
            }
        }

        public readonly List<uint> SampleSizes = new List<uint>();

        public SampleSizeBox() 
        {
            BoxType = "stsz";
        }

        protected override uint ParseData(byte[] buffer, uint startIndex, uint restInBoxSize)
        {
            uint readBytes = 0;
            ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref SampleSize);
            uint count = 0;
            ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref count);
            _parsedSampleCount = count;
            // Per-sample sizes are present only when the shared size is zero. They are appended to
            // SampleSizes in file order.
            if (SampleSize == 0)
            {
                for (int i = 0; i < count; i++)
                {
                    uint size = 0;
                    ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref size);
                    SampleSizes.Add(size);
                }
            }
            return readBytes;
        }

        protected override void WriteData(Stream stream)
        {
            stream.WriteUInt32(SampleSize);
            stream.WriteUInt32(SampleCount);
            if (SampleSize == 0)
            {
                for (int i = 0; i < SampleCount; i++)
                {
                    stream.WriteUInt32(SampleSizes[i]);
                }
            }
        }

        public uint SampleCount
        {
            // With a shared size, the count comes only from a parse. A box built in code with a
            // nonzero SampleSize therefore reports 0.
            get { return SampleSize == 0 ? (uint) SampleSizes.Count : _parsedSampleCount; }
        }
    }
}
