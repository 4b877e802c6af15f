/*
 * Tree helpers for parsed boxes: a pre-order walk that passes every box to a callback, and removal
 * of a box's direct children that match a predicate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes;
using VideoOS.Mobile.Portable.Logging;
using VideoOS.Mobile.Portable.Utilities;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser
{
    public static class BoxParseExtensions
    {
        /// <summary>
        /// Calls onBox on the box itself before recursing into each child, so a parent is always
        /// seen before its descendants.
        /// </summary>
        public static void Traverse(this IBoxParse box,Action<IBoxParse> onBox)
        {
            onBox(box);
            foreach (var child in box.Children)
                Traverse(child, onBox);
        }

        public static void RemoveChildren(this IBoxParse box, Func<IBoxParse,bool> match)
        {
            // Matches are copied into an array first, so removals do not change Children while it
            // is being enumerated; only direct children are checked.
            box.Children.Select(bp => bp)
                .Where(match)
                .ToArray()
                .Foreach(rem => { box.Children.Remove(rem); });
        }

    }

}
