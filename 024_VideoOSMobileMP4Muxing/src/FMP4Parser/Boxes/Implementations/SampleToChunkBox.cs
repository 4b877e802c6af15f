/*
 * Defines the three-field entry of an "stsc" box and the processor that GenericEntriesBox uses to
 * size, read and write each entry. The box class only supplies the type and the processor, and the
 * entry list handling is inherited.
 */
using System.IO;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations
{
    public class SampleToChunkBoxEntry
    {
        public uint FirstChunk;
        public uint SamplesPerChunk;
        public uint SampleDescriptionIndex;
    }

    public class SampleToChunkBoxEntryProcessor : IGenericBoxEntryProcessor<SampleToChunkBoxEntry>
    {
        /// <summary>
        /// Each entry is a fixed 12 bytes: three 32-bit words, with no dependence on version or
        /// flags.
        /// </summary>
        public uint DataSize { get { return 3 * sizeof(uint); } }

        /// <summary>
        /// The shared static helpers advance readBytes through the ref parameter, so consecutive
        /// calls read consecutive entries from the same running offset. The three fields must stay
        /// in the same order as WriteToStream.
        /// </summary>
        public SampleToChunkBoxEntry ParseData(byte[] buffer, uint startIndex, uint restInBoxSize, ref uint readBytes)
        {
            SampleToChunkBoxEntry entry = new SampleToChunkBoxEntry();
            GenericDataBox.ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref entry.FirstChunk);
            GenericDataBox.ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref entry.SamplesPerChunk);
            GenericDataBox.ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref entry.SampleDescriptionIndex);
            return entry;
        }

        public void WriteToStream(Stream stream, SampleToChunkBoxEntry entry)
        {
            stream.WriteUInt32(entry.FirstChunk);
            stream.WriteUInt32(entry.SamplesPerChunk);
            stream.WriteUInt32(entry.SampleDescriptionIndex);
        }
    }

    public class SampleToChunkBox : GenericEntriesBox<SampleToChunkBoxEntry>
    {
        public SampleToChunkBox() : base("stsc", new SampleToChunkBoxEntryProcessor())
        {
        }
    }
}
