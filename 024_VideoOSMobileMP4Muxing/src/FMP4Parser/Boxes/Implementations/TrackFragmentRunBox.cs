/*
 * Handles a "trun" box: a sample count, two optional per-run values, and a list of samples whose
 * optional fields are governed by shared flag bits. Every sample carries the same set of fields,
 * chosen by the box flags rather than by each sample. Parsing reads the flags as given. When
 * building a box, the caller fills DataOffset, FirstSampleFlags and Samples, then calls
 * FinalizeChanges so that the flags match the data. GetDataSize and WriteData both read the flags,
 * so calling either before FinalizeChanges uses stale bits.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.DataTypes;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations
{
    /// <summary>
    /// One sample of a run. A null field means the value is not stored for this sample.
    /// </summary>
    public class TrackFragmentRunBoxSample
    {
        public uint? SampleDuration;
        public uint? SampleSize;
        public SampleFlags SampleFlags;
        public uint? ComposTimeOffset;

        public TrackFragmentRunBoxSample()
        {
        }

        /// <summary>
        /// The raw flag word is wrapped in a new SampleFlags only when a value is given, and stays
        /// null otherwise.
        /// </summary>
        public TrackFragmentRunBoxSample(uint? sampleDuration, uint? sampleSize, uint? sampleFlags, uint? composTimeOffset)
        {
            SampleDuration = sampleDuration;
            SampleSize = sampleSize;
            ComposTimeOffset = composTimeOffset;
            if (sampleFlags != null)
                SampleFlags = new SampleFlags() {Value = sampleFlags.Value};
        }
    }

    public class TrackFragmentRunBox : FullBox
    {
        // for flags

        public const uint DataOffsetPresentFlag = 0x000001;
        /// <summary>
        /// The masks are grouped into per-run bits (0x000001, 0x000004) and per-sample bits
        /// (0x000100 to 0x000800).
        /// </summary>
        public const uint FirstSampleFlagsPresentFlag = 0x000004;
        public const uint SampleDurationPresentFlag = 0x000100;
        public const uint SampleSizePresentFlag = 0x000200;
        public const uint SampleFlagsPresentFlag = 0x000400;
        public const uint SmplComposTimeOffstsPrsntFlag = 0x000800;

        public uint? DataOffset;
        public SampleFlags FirstSampleFlags;

        public override bool CanHaveData
        {
            get { return true; }
        }

        public override uint DataSize
        {
            get { return GetDataSize(); }
        }

        private readonly List<TrackFragmentRunBoxSample> _samples = new List<TrackFragmentRunBoxSample>();

        public TrackFragmentRunBox()
        {
            BoxType = "trun";
        }

        /// <summary>
        /// Must run after any change to DataOffset, FirstSampleFlags or Samples and before sizing
        /// or writing. A per-sample bit is set if at least one sample has that value, and then that
        /// field is written for every sample.
        /// </summary>
        public void FinalizeChanges()
        {
            SetResetFlag(DataOffset != null, DataOffsetPresentFlag);
            SetResetFlag(FirstSampleFlags != null, FirstSampleFlagsPresentFlag);
            SetResetFlag(_samples.Any(sample => sample.SampleDuration != null), SampleDurationPresentFlag);
            SetResetFlag(_samples.Any(sample => sample.SampleSize != null), SampleSizePresentFlag);
            SetResetFlag(_samples.Any(sample => sample.SampleFlags != null), SampleFlagsPresentFlag);
            SetResetFlag(_samples.Any(sample => sample.ComposTimeOffset != null), SmplComposTimeOffstsPrsntFlag);
        }

        protected override uint ParseData(byte[] buffer, uint startIndex, uint restInBoxSize)
        {
            uint readBytes = 0;
            uint sampleCount = 0;
            ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref sampleCount);
            ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref DataOffset, DataOffsetPresentFlag);
            ParseSampleFlags(buffer, startIndex, restInBoxSize, ref readBytes, out FirstSampleFlags, FirstSampleFlagsPresentFlag);
            // The list is cleared so that a parse replaces any earlier samples instead of adding
            // to them.
            _samples.Clear();
            uint sampleEntrySize = GetSampleEntrySize();
            // Capacity is capped at the number of entries the remaining bytes can hold. For
            // example, 100 bytes left with 12-byte entries allows at most 8, whatever count the
            // input claims. The size check keeps the unsigned subtraction from wrapping, and a
            // zero entry size skips the division.
            if (sampleEntrySize > 0 && restInBoxSize >= readBytes)
            {
                uint maxSamples = (restInBoxSize - readBytes) / sampleEntrySize;
                _samples.Capacity = (int) System.Math.Min(sampleCount, maxSamples);
            }
            // The loop still runs sampleCount times. After the Clear above, Insert at index i is
            // the same as appending.
            for (int i = 0; i < sampleCount; i++)
            {
                TrackFragmentRunBoxSample sample = new TrackFragmentRunBoxSample();
                ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref sample.SampleDuration, SampleDurationPresentFlag);
                ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref sample.SampleSize, SampleSizePresentFlag);
                ParseSampleFlags(buffer, startIndex, restInBoxSize, ref readBytes, out sample.SampleFlags, SampleFlagsPresentFlag);
                ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref sample.ComposTimeOffset, SmplComposTimeOffstsPrsntFlag);
                _samples.Insert(i, sample);
            }

            return readBytes;
        }

        protected override void WriteData(Stream stream)
        {
            // The count comes from the list, not from a parsed value, so it always matches the
            // samples written after it.
            stream.WriteUInt32(SampleCount);
            WriteInt32(stream, DataOffset, DataOffsetPresentFlag);
            WriteInt32(stream, FirstSampleFlags?.Value, FirstSampleFlagsPresentFlag);
            foreach (TrackFragmentRunBoxSample sample in _samples)
            {
                WriteInt32(stream, sample.SampleDuration, SampleDurationPresentFlag);
                WriteInt32(stream, sample.SampleSize, SampleSizePresentFlag);
                WriteInt32(stream, sample.SampleFlags?.Value, SampleFlagsPresentFlag);
                WriteInt32(stream, sample.ComposTimeOffset, SmplComposTimeOffstsPrsntFlag);
            }
        }

        /// <summary>
        /// Adds 4 bytes for the count, 4 for each per-run value present, and the count times the
        /// per-sample width. For example, a data offset plus duration, size and offset bits with 10
        /// samples gives 4+4+10*12 = 128 bytes.
        /// </summary>
        private uint GetDataSize()
        {
            uint dataSize = sizeof (uint); // SampleCount
            if (IsSetFlag(DataOffsetPresentFlag))
                dataSize += sizeof (uint);
            if (IsSetFlag(FirstSampleFlagsPresentFlag))
                dataSize += sizeof (uint);

            uint sampleSize = 0;
            if (IsSetFlag(SampleDurationPresentFlag))
                sampleSize += sizeof (uint);
            if (IsSetFlag(SampleSizePresentFlag))
                sampleSize += sizeof (uint);
            if (IsSetFlag(SampleFlagsPresentFlag))
                sampleSize += sizeof (uint);
            if (IsSetFlag(SmplComposTimeOffstsPrsntFlag))
                sampleSize += sizeof (uint);
            uint samplesSize = SampleCount*sampleSize;
            dataSize += samplesSize;

            return dataSize;
        }

        public uint SampleCount
        {
            get { return (uint) _samples.Count; }
        }

        /// <summary>
        /// Returns the live list. Changes made through it need FinalizeChanges before the box is
        /// sized or written.
        /// </summary>
        public IList<TrackFragmentRunBoxSample> Samples { get { return _samples; } }

        /// <summary>
        /// Gives the byte width of one sample entry from the current flags, from 0 to 16. ParseData
        /// uses it only to bound the list capacity.
        /// </summary>
        private uint GetSampleEntrySize()
        {
            uint size = 0;
            if (IsSetFlag(SampleDurationPresentFlag))
                size += sizeof (uint);
            if (IsSetFlag(SampleSizePresentFlag))
                size += sizeof (uint);
            if (IsSetFlag(SampleFlagsPresentFlag))
                size += sizeof (uint);
            if (IsSetFlag(SmplComposTimeOffstsPrsntFlag))
                size += sizeof (uint);
            return size;
        }

        /// <summary>
        /// Reads an optional flag word under the given mask, then turns the nullable result into a
        /// SampleFlags object through FromNullableUint.
        /// </summary>
        private void ParseSampleFlags(byte[] buffer, uint startIndex, uint restInBoxSize, ref uint readBytes, out SampleFlags sampleFlags, uint mask)
        {
            uint? flags = null;
            ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref flags, mask);
            sampleFlags = SampleFlags.FromNullableUint(flags);
        }
    }
}
