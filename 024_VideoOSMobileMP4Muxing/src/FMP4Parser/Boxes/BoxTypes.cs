using System;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes
{
    /// <summary>
    /// Possible Box types

    /// </summary>
    public static class BoxTypes
    {
        /// <summary>
        /// Four spaces keep the same length as real codes and match none of the types below.
        /// </summary>
        public const string Unknown = "    ";
        //ISO/IEC 14496-12:2015(E) Annex C (informative)
        //  Box Types

        public const string FileTypeBox = "ftyp"; //c.3
        /// <summary>
        /// Holds the raw sample bytes; other boxes locate samples inside it by byte offsets.
        /// </summary>
        public const string MediaDataBox = "mdat";
        //A presentation contains one MovieBox, which is a container for all metadata
        //in the presentation.This is typically located at the beginning of the file(see 7.18.4 and clause 12 for some exceptions).
        public const string MovieBox = "moov";
        //MovieHeaderBox contains information about the entire presentation.
        public const string MovieHeaderBox = "mvhd";
        //It is recommended that in a fragmented
        //file the movie box also contain an MovieExtendBox, defined below
        //The MovieExtendsBox is an optional box most likely located in the MovieBox.
        //This box extends meta-data about fragmented media files
        public const string MovieExtendsBox = "mvex";
        /// <summary>
        /// Per-track default sample duration, size and flags that fragments may leave out.
        /// </summary>
        public const string TrackExtendsBox = "trex";

        public const string TrackBox = "trak"; // Container box
        public const string TrackHeaderBox = "tkhd";
        public const string TrackReferenceBox = "tref";

        public const string MediaBox = "mdia";
        public const string MediaHeaderBox = "mdhd";
        public const string HandlerReferenceBox = "hdlr";

        public const string MediaInformationBox = "minf";
        public const string VideoMediaHeaderBox = "vmhd";

        public const string DataInformationBox = "dinf";
        public const string DataReferenceBox = "dref";
        /// <summary>
        /// The trailing space belongs to the four-character code and must not be trimmed.
        /// </summary>
        public const string DataEntryUrlBox = "url ";

        /// <summary>
        /// Sample table; the boxes that follow are its children.
        /// </summary>
        public const string SampleTableBox = "stbl";
        /// <summary>
        /// Contains the sample entries such as avc1 or hvc1 with their decoder configuration.
        /// </summary>
        public const string SampleDescriptionBox = "stsd";

        /// <summary>
        /// H.264 sample entry; its avcC child carries the SPS and PPS.
        /// </summary>
        public const string Avc1SampleEntry = "avc1";
        public const string AvcDecoderConfigurationBox = "avcC";

        /// <summary>
        /// With hvc1 parameter sets live only in the sample entry; with hev1 they may also appear
        /// inside the samples.
        /// </summary>
        public const string Hvc1SampleEntry = "hvc1";
        public const string Hev1SampleEntry = "hev1";
        public const string HevcDecoderConfigurationBox = "hvcC";
        /// <summary>
        /// Decoder configuration for layered HEVC.
        /// </summary>
        public const string LhevcDecoderConfigurationBox = "lhvC";

        public const string DecodingTimeToSampleBox = "stts"; // TimeToSampleBox
        /// <summary>
        /// Composition offsets, needed when frames are shown in a different order than decoded, as
        /// with B frames.
        /// </summary>
        public const string CompositionTimeToSampleBox = "ctts";
        /// <summary>
        /// Lists sync samples; when this box is absent every sample is a sync sample.
        /// </summary>
        public const string SyncSampleBox = "stss";
        public const string SampleSizeBox = "stsz";
        public const string SampleToChunkBox = "stsc";
        public const string ChunkOffsetBox = "stco";


        //Each MovieFragmentBox documents a set of track fragments
        public const string MovieFragmentBox = "moof";
        //contains fragment run boxes, information about the samples
        //(including duration, size, flags, etc.)
        public const string MovieFragmentHeaderBox = "mfhd";
        //Within each track fragment there is zero or more track fragment 'run' boxes, each
        //documenting a contiguous run of samples for that track fragment.  The
        //available box is 'traf', and must be track-qualified with 'trun'.
        public const string TrackFragmentBox = "traf"; //container box for movie fragment boxes
        //Within each track fragment, required information about the track fragment
        //is very similar to the information about tracks in the original data
        //data box.
        public const string TrackFragmentHeaderBox = "tfhd";
        /// <summary>
        /// One entry per sample with duration, size, flags and composition offset, each present
        /// only if the box flags say so; the flags use the SampleFlags layout.
        /// </summary>
        public const string TrackFragmentRunBox = "trun";

        /// <summary>
        /// MovieFragmentRandomAccessBox provides a table
        /// which may assist readers in finding random access points in a file using fragments.
        /// It contains sufficient information to allow readers to find some or all of the sync
        /// samples in the presentation.
        /// </summary>
        public const string MovieFragmentRandomAccessBox = "mfra";
        /// <summary>
        /// TrackFragmentRandomAccessBox provides a table
        /// which can be used to assist a reader in finding random access points in a file using
        /// fragments.It contains sufficient information to allow a reader to find some or all of
        /// the sync samples in the track.
        /// </summary>
        public const string TrackFragmentRandomAccessBox = "tfra";
        /// <summary>
        /// MovieFragmentRandomAccessOffsetBox provides a copy of the length field from the enclosing
        /// MovieFragmentRandomAccessBox.
        /// The contents of this box, when present, help in finding which MovieFragmentRandomAccessBox has been used.
        /// The size of this box is constant within any MovieFragmentRandomAccessBox(since sizes of all values in both it and the TrackFragmentRandomAccessBox are fixed), and a box with a different size indicates that it is not an MovieFragmentRandomAccessBox.
        /// That is, for an MovieFragmentRandomAccessBox identified as valid, by scanning for
        /// MovieFragmentRandomAccessBox.MovieFragmentRandomAccessOffsetBox in the right place, finding
        /// the last four bytes of the file, interpreting them as a size, checking that there is a
        /// MovieFragmentRandomAccessBox of that size with a MovieFragmentRandomAccessOffsetBox.
        /// </summary>
        public const string MovieFragmentRandomAccessOffsetBox = "mfro";

        //Each TrackFrangmentDecodeTimeBox provides the absolute decode time, measured on the media timeline,
        //of the first sample in decode order in the track fragment.This can be useful, for: seeking;
        //performing non - contiguous edits; or building a edit - list for a fragmented file.
        public const string TrackFragmentDecodeTimeBox = "tfdt";

        /// <summary>
        /// Consists of available metadata.
        /// </summary>
        public const string UserDataBox = "udta";


        /// <summary>
        /// Segment Support
        /// </summary>
        /// <remarks>
        /// SegmentTypeBoxes provide the same information as file type boxes, but apply to segments(that is,
        /// sub-files within the media file).These are ignored by players not implementing support for segments
        /// and otherwise treated as free space.SegmentTypeBoxes operate according to the same rules as
        /// FileTypeBoxes(see 4.3.3).That means that players supporting segments continue to scan for valid
        /// SegmentTypeBoxes until one is found that is compatible with the player(regardless of intervening atoms of
        /// other types): that SegmentTypeBox’s brand_list(recorded as sty2) defines which version of the file format specification
        /// is to be used to fully understand the segment.
        /// </remarks>
        public const string SegmentTypeBox = "styp";


        //SegmentIndexBoxes shall use version = 1, i.e. they must contain 64-bit earliest presentation time and
        //first offset values; they must use modern brands(msix, sisx, risx, lssx).They may support subsegments.
        //The SegmentIndexBox provides a compact index of the movie fragments and other Segment Index Boxes
        //within a segment. The index entries provided by the SegmentIndexBox (‘sidx’), together with the
        //segment designated by the index entry, comprise an index entry that documents the earliest presentation
        //time and location of the associated segment within a media presentation.
        public const string SegmentIndexBox = "sidx";
    }
}
