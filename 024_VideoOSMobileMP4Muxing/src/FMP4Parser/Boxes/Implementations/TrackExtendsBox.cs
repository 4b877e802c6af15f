/*
 * Reads and writes the five 32-bit default values of a "trex" box. The size is a fixed 20 bytes
 * whatever the version or flags. Parse and write use the same field order, ending with the default
 * sample flags word.
 */
using System.IO;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.DataTypes;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations
{
    public class TrackExtendsBox : FullBox
    {
        public uint TrackId;
        public uint DefaultSampleDescriptionIndex;
        public uint DefaultSampleDuration;
        public uint DefaultSampleSize;
        /// <summary>
        /// The instance is readonly and created once. ParseData writes into its Value field by ref,
        /// so the same SampleFlags object persists across parses, and any reference handed out sees
        /// new values.
        /// </summary>
        public readonly SampleFlags DefaultSampleFlags = new SampleFlags();

        public TrackExtendsBox()
        {
            BoxType = "trex";
        }

        public override uint DataSize
        {
            get { return 5*sizeof (uint); }
        }

        protected override uint ParseData(byte[] buffer, uint startIndex, uint restInBoxSize)
        {
            uint readBytes = 0;
            ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref TrackId);
            ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref DefaultSampleDescriptionIndex);
            ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref DefaultSampleDuration);
            ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref DefaultSampleSize);
            // Parsing into the Value field of the readonly object keeps DefaultSampleFlags
            // non-null, so WriteData can read Value without a null check.
            ParseUInt32(buffer, startIndex, restInBoxSize, ref readBytes, ref DefaultSampleFlags.Value);
            
            return readBytes;
        }

        protected override void WriteData(Stream stream)
        {
            stream.WriteUInt32(TrackId);
            stream.WriteUInt32(DefaultSampleDescriptionIndex);
            stream.WriteUInt32(DefaultSampleDuration);
            stream.WriteUInt32(DefaultSampleSize);
            stream.WriteUInt32(DefaultSampleFlags.Value);
        }
    }
}
