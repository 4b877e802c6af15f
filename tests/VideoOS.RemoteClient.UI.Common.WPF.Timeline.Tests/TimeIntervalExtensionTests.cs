/*
 * Tests the GetAllIntersecting and IntersectWith extensions on TimeInterval, using minute offsets
 * from a fixed T0. It covers lookups over a sorted collection, a full scan over a plain sequence,
 * intervals still running at a given instant, and clipping one interval to another.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using C5;
using VideoOS.RemoteClient.UI.Common.WPF.Timeline.InterfaceData;
using Xunit;

namespace VideoOS.RemoteClient.UI.Common.WPF.Timeline.Tests
{
    public class TimeIntervalExtensionTests
    {
        private static readonly DateTime T0 = new DateTime(2024, 1, 1, 10, 0, 0, DateTimeKind.Utc);

        private static TimeInterval At(int beginMinute, int endMinute) =>
            new TimeInterval { BeginTime = T0.AddMinutes(beginMinute), EndTime = T0.AddMinutes(endMinute) };

        /// <summary>
        /// Copies BeginTime and TimeSpan, so the extensions can hand back changed copies while the
        /// caller's intervals stay as they were.
        /// </summary>
        private static TimeInterval Clone(TimeInterval i) => new TimeInterval { BeginTime = i.BeginTime, TimeSpan = i.TimeSpan };

        /// <summary>A caller's sorted collection (ordered by BeginTime), as a C5 tree would be.</summary>
        private class SortedList : ISorted<TimeInterval>
        {
            private readonly List<TimeInterval> _items;
            public SortedList(params TimeInterval[] items) { _items = items.OrderBy(i => i.BeginTime).ToList(); }
            /// <summary>
            /// Counts TrySuccessor calls, so a test can bound how far the sorted lookup walked.
            /// </summary>
            public int Visited;

            public bool TryWeakPredecessor(TimeInterval item, out TimeInterval res)
            {
                res = _items.LastOrDefault(i => i.BeginTime <= item.BeginTime);
                return res != null;
            }

            public bool TrySuccessor(TimeInterval item, out TimeInterval res)
            {
                Visited++;
                res = _items.FirstOrDefault(i => i.BeginTime > item.BeginTime);
                return res != null;
            }

            public IEnumerator<TimeInterval> GetEnumerator() => _items.GetEnumerator();
            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }

        private static int[] Minutes(IEnumerable<TimeInterval> items) => items.Select(i => (int)(i.BeginTime - T0).TotalMinutes).ToArray();

        [Fact]
        public void FindsIntersectingIntervalsThroughSortedLookupsAndByScan()
        {
            var items = new[] { At(0, 10), At(10, 20), At(20, 30), At(40, 50) };
            var sorted = new SortedList(items);

            // On the sorted path the intervals that only touch minutes 10 and 20 are left out,
            // leaving 10 to 20.
            Assert.Equal(new[] { 10 }, Minutes(sorted.GetAllIntersecting(T0.AddMinutes(10), T0.AddMinutes(20))));
            // The scan with both flags set also takes the intervals touching the bounds, 0 to 10
            // and 20 to 30.
            Assert.Equal(new[] { 0, 10, 20 }, Minutes(items.GetAllIntersecting(T0.AddMinutes(10), T0.AddMinutes(20), true, true)));
            // the sorted path stops at the first interval beginning at or after the end
            Assert.Equal(new[] { 10, 20 }, Minutes(new SortedEnumerable<TimeInterval>(sorted).GetAllIntersecting(T0.AddMinutes(15), TimeSpan.FromMinutes(10))));
            // The walk over four intervals stays within six successor calls.
            Assert.True(sorted.Visited <= 6);
            Assert.Empty(new SortedList().GetAllIntersecting(T0, T0.AddHours(1)));
        }

        [Fact]
        public void IntervalsBegunBeforeNowEndOpenWhenStillRunning()
        {
            var running = At(20, 40);
            // By minute 30, 0 to 10 has ended, 20 to 40 is still running and 50 to 60 has not
            // begun.
            var result = new[] { At(0, 10), running, At(50, 60) }.GetAllIntersecting(T0.AddMinutes(30), Clone).ToList();

            Assert.Equal(new[] { 0, 20 }, Minutes(result));
            // The running interval comes back as a clone with an open end, while the original
            // keeps its end at minute 40.
            Assert.Equal(DateTime.MaxValue, result[1].EndTime);
            Assert.Equal(T0.AddMinutes(40), running.EndTime);
        }

        [Fact]
        public void IntersectWithClipsAndGivesEmptyIntervalWithoutOverlap()
        {
            // 0 to 30 clipped to 20 to 60 gives 20 to 30.
            var clipped = At(0, 30).IntersectWith(At(20, 60), Clone);
            Assert.Equal(T0.AddMinutes(20), clipped.BeginTime);
            Assert.Equal(T0.AddMinutes(30), clipped.EndTime);

            var none = At(0, 10).IntersectWith(At(20, 60), Clone);
            Assert.Equal(TimeSpan.Zero, none.TimeSpan);
        }
    }
}
