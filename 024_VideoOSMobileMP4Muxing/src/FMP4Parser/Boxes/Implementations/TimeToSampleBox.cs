/*
 * Defines a two-field entry and its processor, shared by the "stts" and "ctts" boxes. Each box
 * differs only in the box type passed to TimeToSampleBox, and list handling comes from
 * GenericEntriesBox. The processor is internal to the assembly, so outside code reaches it only
 * through these boxes.
 */
using System.IO;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations
{
    public class TimeToSampleBoxEntry
    {
        public uint SampleCount;
        public uint SampleDelta;
    }

    class TimeToSampleBoxEntryProcessor : IGenericBoxEntryProcessor<TimeToSampleBoxEntry>
    {
        /// <summary>
        /// Each entry is a fixed 8 bytes: a sample count followed by a delta.
        /// </summary>
        public uint DataSize { get { return 2 * sizeof(uint); } }

        /// <summary>
        /// Read order is SampleCount then SampleDelta, matching WriteToStream. readBytes advances
        /// by 8 per entry.
        /// </summary>
        public TimeToSampleBoxEntry ParseData(byte[] buffer, uint startIndex, uint restInBoxSize, ref uint readBytes)
        {
            TimeToSampleBoxEntry entry = new TimeToSampleBoxEntry();
            GenericDataBox.ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref entry.SampleCount);
            GenericDataBox.ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref entry.SampleDelta);
            return entry;
        }

        public void WriteToStream(Stream stream, TimeToSampleBoxEntry entry)
        {
            stream.WriteUInt32(entry.SampleCount);
            stream.WriteUInt32(entry.SampleDelta);
        }
    }

    public class TimeToSampleBox : GenericEntriesBox<TimeToSampleBoxEntry>
    {
        public TimeToSampleBox(string boxType) : base(boxType, new TimeToSampleBoxEntryProcessor())
        {
        }
    }

    public class DecodingTimeToSampleBox : TimeToSampleBox
    {
        public DecodingTimeToSampleBox() : base("stts")
        {
        }
    }

    public class CompositionTimeToSampleBox : TimeToSampleBox
    {
        public CompositionTimeToSampleBox() : base("ctts")
        {
        }
    }
}
