using System;
using System.Collections.Generic;
using System.Linq;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser
{
    /// <summary>
    ///     Class contains methods and logic for joining top level boxes in a fMP4 fragment.
    /// </summary>
    public class BoxJoinHelper
    {
        /// <summary>
        /// Caller supplies a list of elements, these may be moof or mdat boxes.
        /// The caller also supplies a delegate that is used to as a callback for each element.
        /// </summary>
        /// <param name="onBoxFirstAndNext">first box and the next box being joined into it</param>
        public static void Do<T>(RootBox rootBox, string boxType, Action<T, T> onBoxFirstAndNext, Action<T> finalizeFirst = null) where T : Box
        {
            // Boxes of the given type are collected in document order, so the first one in the
            // stream becomes the target that all later ones are merged into.
            var trafBoxes = rootBox.Children.Select(box => box).Where(box => box.BoxType == boxType).ToList();

            // First() throws when no box of this type exists; the caller must pass a root holding
            // at least one.
            var firstTraf = trafBoxes.First() as T;
            trafBoxes.Remove(firstTraf); //remove first box as we continue to add next boxes into the first box.

            foreach (var box in trafBoxes)
            {
                // Each later box is detached from the root before the callback runs, so only the
                // first box of this type stays in the tree.
                rootBox.Children.Remove(box);
                box.Parent = null;

                onBoxFirstAndNext(firstTraf, box as T);
            }

            // The finalize step runs once, after every later box has been merged, so size updates
            // see the full content.
            finalizeFirst?.Invoke(firstTraf);
        }


        /// <summary>
        /// Remove duplicated moof boxes and moves it all under the first moof.
        /// Traverses each moof and moves the frames (trun boxes) into the one and only moof.
        /// </summary>
        public static void JoinMoofs(RootBox rootBox)
        {
            // Only samples are moved: the later moofs' headers and sequence numbers are dropped
            // along with the boxes.
            Do<MovieFragmentBox>(rootBox, "moof",
                (firstMoof, nextMoof) =>
                {
                    var firstTrun = GetTrun(firstMoof);
                    foreach (var sample in GetTrun(nextMoof).Samples)
                    {
                        firstTrun.Samples.Add(sample);
                    }
                },
                firstMoof => { GetTrun(firstMoof).FinalizeChanges(); });
        }


        /// <summary>
        /// Get the single defined trun box for a moof box
        /// </summary>
        private static TrackFragmentRunBox GetTrun(MovieFragmentBox moofBox)
        {
            // Assumes exactly one traf holding one trun per moof; any further traf or trun boxes
            // are ignored.
            return moofBox.Children.First(box => box.BoxType == "traf").Children.First(box => box.BoxType == "trun") as TrackFragmentRunBox;
        }

        /// <summary>
        /// Remove duplicated mdat boxes and moves it all under the first mdat.
        /// Traverses each mdat and moves the frame data into the one and only mdat.
        /// </summary>
        public static void JoinMdats(RootBox rootBox)
        {
            // Data chunks keep their order, matching the sample order produced by JoinMoofs, so
            // sample sizes still line up with the bytes.
            Do<MediaDataBox>(rootBox, "mdat",
                (firstMdat, nextMdat) =>
                {
                    foreach (var data in nextMdat.Datas)
                    {
                        firstMdat.Datas.Add(data);
                    }
                });
        }
    }
}
