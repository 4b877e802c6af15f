/*
 * Gives the 'avc1' visual sample entry named properties over fields that VisualSampleEntry already
 * parses and writes, so each property reads or changes the same bytes at their fixed positions in
 * the entry.
 */
namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations.SampleEntries
{

    public class Avc1Entry : VisualSampleEntry
    {
        public Avc1Entry() : base("avc1")
        {
        }

        public ushort Version
        {
            get => _predefined0;
            set => _predefined0 = value;
        }

        public ushort RevisionLevel
        {
            get => _reserved0;
            set => _reserved0 = value;
        }

        public uint Vendor
        {
            get => _predefined1[0];
            set => _predefined1[0] = value;
        }

        public uint TemporalQuality
        {
            get => _predefined1[1];
            set => _predefined1[1] = value;
        }

        public uint SpacialQuality
        {
            get => _predefined1[2];
            set => _predefined1[2] = value;
        }

        public uint EntryDataSize
        {
            get => _reserved1;
            set => _reserved1 = value;
        }

        public ushort FramesPerSample
        {
            // An alias for the inherited FrameCount, which defaults to 1.
            get => FrameCount;
            set => FrameCount = value;
        }

        public short ColorTableIndex
        {
            // The stored default 0xFFFF reads back here as -1, and setting -1 stores 0xFFFF again.
            get => (short)_predefined2;
            set => _predefined2 = (ushort)value;
        }


    }


}
