/*
 * Parses a whole fMP4 byte array into a box tree with the BoxFactory.Mp4TrunSamplesParser factory,
 * then walks it with a BoxVisitor wired to an Mp4SamplesParser and returns every trun sample
 * found.
 */
using System.Collections.Generic;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser
{
    public static class Mp4TrunSamplesParser
    {
        public static IReadOnlyList<TrackFragmentRunBoxSample> Do(byte[] content)
        {
            var root = new RootBox();
            // A null content array throws on Length.
            root.InitFromBuffer(content, 0, (uint) content.Length, BoxFactory.Mp4TrunSamplesParser);

            var fmp4TrunSampleParser = new Mp4SamplesParser();
            var boxVisitor = new BoxVisitor(fmp4TrunSampleParser.Processors);

            root.Traverse(boxVisitor.OnBox);

            return fmp4TrunSampleParser.Samples;
        }
    }
}
