/*
 * Rewrites the track-fragment boxes of a parsed fMP4 fragment so that timing and data offsets
 * agree, with a BoxVisitor built on Processors sending traf, tfhd, trun and tfdt boxes to
 * handlers. A traf gets a tfdt when it lacks one, and tfhd drops its explicit base offset and
 * marks the moof as base. A trun's offset is set to point just past the moof and the mdat header.
 * A tfdt takes the sample duration accumulated so far in _wholeSamplesDuration, which is never
 * reset, so one instance sums across every trun it visits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser
{
    public class Fmp4Corrector
    {
        private readonly Dictionary<string, Action<IBoxParse>> _processors;

        private uint _wholeSamplesDuration;

        public Fmp4Corrector()
        {
            _processors = new Dictionary<string, Action<IBoxParse>>
            {
                ["traf"] = OnTrackFragmentBox,
                ["tfhd"] = OnTrackFragmentHeaderBox,
                ["trun"] = OnTrackFragmentRunBox,
                ["tfdt"] = OnTrackFragmentDecodeTimeBox
            };
        }

        public IDictionary<string, Action<IBoxParse>> Processors
        {
            get { return _processors; }
        }

        private void OnTrackFragmentBox(IBoxParse box)
        {
            if (box.Children.Count(bx => bx.BoxType == "tfdt") == 0)
            {
                // The new tfdt is inserted at the trun's index, so it sits directly before the
                // trun; a traf with no trun makes First throw.
                var trunIndex = box.Children.IndexOf(box.Children.First(bx => bx.BoxType == "trun"));
                box.Children.Insert(trunIndex, new TrackFragmentDecodeTimeBox());
            }
        }

        private void OnTrackFragmentHeaderBox(IBoxParse box)
        {
            var trackFragmentHeaderBox = box as TrackFragmentHeaderBox;
            (box as TrackFragmentHeaderBox).BaseDataOffset = null;
            trackFragmentHeaderBox.DefaultBaseIsMoof = true;
        }

        /// <summary>
        ///     Sets the dataOffset for each trun-data to be exactly after one whole instantiated moof table.
        ///     This ensures that mdat table data is correct with prepended moof and ftyp tables exactly before.
        /// </summary>
        /// <param name="box"></param>
        private void OnTrackFragmentRunBox(IBoxParse box)
        {
            var trackFragmentRunBox = box as TrackFragmentRunBox;

            // A placeholder offset is finalized first so that the moof Size read below reflects
            // this trun after the change.
            trackFragmentRunBox.DataOffset = 0;
            trackFragmentRunBox.FinalizeChanges();
            // Parent.Parent is the moof (trun inside traf inside moof), and since tfhd marks the
            // moof as base, the offset is counted from the moof start; the 8 covers mdat's size
            // and type fields.
            trackFragmentRunBox.DataOffset = trackFragmentRunBox.Parent.Parent.Size + 8; //moof + mdat headers

            // Missing durations count as 0 and the sum is cast to uint; three samples of 3000 add
            // 9000.
            _wholeSamplesDuration += (uint) trackFragmentRunBox.Samples.Sum(sample => (long) sample.SampleDuration.GetValueOrDefault());
        }

        private void OnTrackFragmentDecodeTimeBox(IBoxParse box)
        {
            (box as TrackFragmentDecodeTimeBox).BaseMediaDecodeTime = _wholeSamplesDuration;
        }
    }
}
