/*
 * Collects trun samples during a box traversal: a BoxVisitor built on Processors sends each trun
 * box to OnTrunBox, which appends that run's samples to one list in visit order. Samples exposes
 * this list, and it grows with every traversal that uses the same instance.
 */
using System;
using System.Collections.Generic;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser
{
    public class Mp4SamplesParser
    {
        private readonly Dictionary<string, Action<IBoxParse>> _processors;
        private readonly List<TrackFragmentRunBoxSample> _samples = new List<TrackFragmentRunBoxSample>();

        public Mp4SamplesParser()
        {
            _processors = new Dictionary<string, Action<IBoxParse>>
            {
                ["trun"] = OnTrunBox
            };
        }

        public IDictionary<string, Action<IBoxParse>> Processors
        {
            get { return _processors; }
        }

        private void OnTrunBox(IBoxParse box)
        {
            // A box registered as trun that is not a TrackFragmentRunBox is skipped.
            if (box is TrackFragmentRunBox runBox)
            {
                _samples.AddRange(runBox.Samples);
            }
        }

        public IReadOnlyList<TrackFragmentRunBoxSample> Samples
        {
            get { return _samples; }
        }
    }
}
