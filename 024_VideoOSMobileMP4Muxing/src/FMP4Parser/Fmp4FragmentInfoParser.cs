/*
 * Parses an existing fragmented MP4 buffer into a box tree and walks it with a BoxVisitor built
 * from handlers keyed by box type. It then copies the movie header time scale and the fragment
 * sequence number into the caller's fragment info. The stored sequence number is the value the
 * fragmenter increments for its next fragment.
 */
using System;
using System.Collections.Generic;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser
{
    public static class Fmp4FragmentInfoParser
    {
        public static void Do(byte[] content, Fmp4FragmentInfo fmp4FragmentInfo)
        {
            var box = new RootBox();
            box.InitFromBuffer(content, 0, (uint) content.Length, BoxFactory.TimeScale);

            var parser = new Fmp4TimeScaleParser();
            box.Traverse(new BoxVisitor(parser.Processors).OnBox);

            fmp4FragmentInfo.TimeScaleInFmp4 = parser.TimeScale;
            fmp4FragmentInfo.FragmenterState.SequenceNumber = parser.SequenceNumber;
        }
    }

    public class Fmp4TimeScaleParser
    {
        /// <summary>
        /// Handlers are keyed by four-character box type, here mvhd and mfhd, for the visitor to
        /// use during the walk.
        /// </summary>
        private readonly Dictionary<string, Action<IBoxParse>> _processors;

        public Fmp4TimeScaleParser()
        {
            _processors = new Dictionary<string, Action<IBoxParse>>
            {
                {"mvhd", OnMovieHeaderBox},
                {"mfhd", MovieFragmentHeaderBox},
            };
        }

        public IDictionary<string, Action<IBoxParse>> Processors => _processors;
        public uint TimeScale { get; private set; }
        /// <summary>
        /// Either value stays 0 when its box is absent, and a later mfhd overwrites the value taken
        /// from an earlier one.
        /// </summary>
        public uint SequenceNumber { get; private set; }

        private void OnMovieHeaderBox(IBoxParse box)
        {
            var mvhdBox = box as MovieHeaderBox;
            TimeScale = mvhdBox.TimeScale;
        }

        private void MovieFragmentHeaderBox(IBoxParse box)
        {
            var mfhdBox = box as MovieFragmentHeaderBox;
            SequenceNumber = mfhdBox.SequenceNumber;
        }
    }
}
