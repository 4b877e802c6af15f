/*
 * Turns four-character box types into box objects, and lets each factory instance choose which
 * types get their typed class. The constructor keeps the requested types that the shared table
 * knows. CreateBox then builds a fresh typed box for any kept type and a GenericMultiDataBox
 * holding the type name for anything else. The three static instances differ only in that kept
 * set. One enables the whole table; the other two enable only a few containers and the boxes
 * inside them, so every other box stays raw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations.SampleEntries;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes
{
    /// <summary>
    /// Creates the box class for a four-character type. Types outside the factory's set are kept as raw
    /// data (GenericMultiDataBox), so they are written back unchanged.
    /// </summary>
    public class BoxFactory : IBoxFactory
    {
        /// <summary>
        /// Each lambda builds a new instance per call, so no two parsed boxes share state. Lookups
        /// use the default ordinal comparer, so case and the trailing space in "url " must match
        /// exactly, and "avcC" and "AVCC" are different keys.
        /// </summary>
        private static readonly Dictionary<string, Func<IBoxParse>> AllBoxes = new Dictionary<string, Func<IBoxParse>>
        {
            ["ftyp"] = () => new FileTypeBox(),
            ["moov"] = () => new MovieBox(),
            ["mvhd"] = () => new MovieHeaderBox(),
            ["trak"] = () => new TrackBox(),
            ["tkhd"] = () => new TrackHeaderBox(),
            ["mdia"] = () => new MediaBox(),
            ["mdhd"] = () => new MediaHeaderBox(),
            ["hdlr"] = () => new HandlerReferenceBox(),
            ["minf"] = () => new MediaInformationBox(),
            ["vmhd"] = () => new VideoMediaHeaderBox(),
            ["dinf"] = () => new DataInformationBox(),
            ["dref"] = () => new DataReferenceBox(),
            ["url "] = () => new DataEntryUrlBox(),
            ["stbl"] = () => new SampleTableBox(),
            ["stsd"] = () => new SampleDescriptionBox(),
            ["avc1"] = () => new Avc1Entry(),
            ["avcC"] = () => new AvcDecoderConfigurationBox(),
            ["hvc1"] = () => new Hvc1Entry(),
            ["hev1"] = () => new Hev1Entry(),
            ["hvcC"] = () => new HevcDecoderConfigurationBox(),
            ["lhvC"] = () => new LhevcDecoderConfigurationBox(),
            ["stts"] = () => new DecodingTimeToSampleBox(),
            ["ctts"] = () => new CompositionTimeToSampleBox(),
            ["stsc"] = () => new SampleToChunkBox(),
            ["stsz"] = () => new SampleSizeBox(),
            ["stco"] = () => new ChunkOffsetBox(),
            ["mvex"] = () => new MovieExtendsBox(),
            ["trex"] = () => new TrackExtendsBox(),
            ["moof"] = () => new MovieFragmentBox(),
            ["mfhd"] = () => new MovieFragmentHeaderBox(),
            ["traf"] = () => new TrackFragmentBox(),
            ["tfhd"] = () => new TrackFragmentHeaderBox(),
            ["tfdt"] = () => new TrackFragmentDecodeTimeBox(),
            ["trun"] = () => new TrackFragmentRunBox(),
            ["mdat"] = () => new MediaDataBox()
        };

        /// <summary>
        /// Every known box, for re-writing a whole file.
        /// </summary>
        public static readonly IBoxFactory Fmp4Remuxer = new BoxFactory(AllBoxes.Keys);

        /// <summary>
        /// Only the path down to the trun boxes.
        /// </summary>
        public static readonly IBoxFactory Mp4TrunSamplesParser = new BoxFactory(new[] { "moof", "traf", "trun" });

        /// <summary>
        /// Only the path down to mvhd and mfhd.
        /// </summary>
        public static readonly IBoxFactory TimeScale = new BoxFactory(new[] { "moov", "mvhd", "moof", "mfhd" });

        /// <summary>
        /// Always a subset of the keys in AllBoxes.
        /// </summary>
        private readonly HashSet<string> _parsedTypes;

        public BoxFactory(IEnumerable<string> parsedTypes)
        {
            // Dropping names that AllBoxes lacks means the indexer in CreateBox can never throw
            // KeyNotFoundException. Duplicates collapse in the set, and a null argument throws
            // from Where.
            _parsedTypes = new HashSet<string>(parsedTypes.Where(AllBoxes.ContainsKey));
        }

        public IBoxParse CreateBox(string boxType)
        {
            // For example, Mp4TrunSamplesParser.CreateBox("mdat") returns a
            // GenericMultiDataBox("mdat") even though the table has MediaDataBox, while
            // Fmp4Remuxer returns a MediaDataBox. An unlisted type such as "free" is generic for
            // every instance.
            return _parsedTypes.Contains(boxType) ? AllBoxes[boxType]() : new GenericMultiDataBox(boxType);
        }
    }
}
