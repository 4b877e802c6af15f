/*
 * Collects located NAL units keyed by type, keeping at most one per type, and tracks the summed
 * length of the kept units.
 */
using System.Collections.Generic;

namespace VideoOS.Mobile.MP4Muxing.VideoParser
{
    public class NaluHeaders
    {
        readonly Dictionary<byte, NaluInfo> _naluInfos;

        public int TotalLength { get; private set; }

        public Dictionary<byte, NaluInfo> NaluInfos => _naluInfos;

        public NaluHeaders()
        {
            _naluInfos = new Dictionary<byte, NaluInfo>();
            TotalLength = 0;
        }

        public bool AreAdjacent(byte naluTypeFirst, byte naluTypeSecond)
        {
            if (!_naluInfos.TryGetValue(naluTypeFirst, out var first))
            {
                return false;
            }

            if (!_naluInfos.TryGetValue(naluTypeSecond, out var second))
            {
                return false;
            }

            return AreAdjacent(first, second);
        }

        public static bool AreAdjacent(NaluInfo first, NaluInfo second)
        {
            if (first == null || second == null)
            {
                return false;
            }

            // Holds whenever the first unit ends within one byte of the second's start,
            // on either side.
            var gap = first.End - second.Start;
            // Example: first.End 30 with second.Start 30 or 31 gives gap 0 or -1, true; Start 32
            // gives -2, false.
            return gap >= -1 && gap <= 1;
        }

        public void Add(NaluInfo info)
        {
            int totalLength = 0;
            // A type already present is replaced and TotalLength swaps the old length for the new
            // one. Example: lengths 20 then 25 for one type give 20 + (25 - 20) = 25.
            if (_naluInfos.ContainsKey(info.NaluType))
            {
                totalLength = _naluInfos[info.NaluType].Length;
            }

            _naluInfos[info.NaluType] = info;
            TotalLength += info.Length - totalLength;
        }

        public NaluInfo Get(byte naluCode)
        {
            // An absent type yields null rather than an exception.
            if (!_naluInfos.TryGetValue(naluCode, out var info))
            {
                return null;
            }

            return info;
        }
    }
}
