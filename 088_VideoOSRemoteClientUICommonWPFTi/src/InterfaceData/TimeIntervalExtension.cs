/*
 * Extension methods that filter, project and clip sequences of TimeInterval objects. Every range
 * query ends in one GetAllIntersecting overload. It walks a C5 ISorted collection, or the ISorted
 * that a SortedEnumerable wraps, from a predecessor of the start time. Otherwise it scans every
 * item. Results are produced lazily by iterators and wrapped with ToSortedEnumerable.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using C5;

namespace VideoOS.RemoteClient.UI.Common.WPF.Timeline.InterfaceData
{
    public static class TimeIntervalExtension
    {
        /// <summary>
        /// Set after the first slow scan, so the trace warning appears once per process rather than
        /// once per query.
        /// </summary>
        private static bool _warningGiven;

        public static ISortedEnumerable<T> GetAllIntersecting<T>(this IEnumerable<T> collection, DateTime now,
            Func<T, T> cloneFunc) where T : TimeInterval, new()
        {
            return GetAllIntersectingImpl(collection, now, cloneFunc).ToSortedEnumerable();
        }

        /// <summary>
        /// Relies on the input being ordered by BeginTime, because the loop stops at the first
        /// interval starting at or after now and never sees later items. Intervals that ended by
        /// now come back as they are. An interval still open at now is cloned, and only the clone
        /// gets TimeSpan.MaxValue.
        /// </summary>
        private static IEnumerable<T> GetAllIntersectingImpl<T>(this IEnumerable<T> collection, DateTime now,
            Func<T, T> cloneFunc) where T : TimeInterval, new()
        {
            foreach (var interval in collection)
            {
                if (interval.BeginTime >= now)
                    break;
                if (interval.EndTime <= now)
                    yield return interval;
                else
                {
                    var newInterval = cloneFunc(interval);
                    newInterval.TimeSpan = TimeSpan.MaxValue;
                    yield return newInterval;
                }
            }
        }

        public static ISortedEnumerable<T> GetAllIntersecting<T>(this IEnumerable<T> collection, TimeInterval interval)
            where T : TimeInterval, new()
        {
            return collection.GetAllIntersecting(interval.BeginTime, interval.EndTime);
        }

        public static ISortedEnumerable<T> GetAllIntersecting<T>(this IEnumerable<T> collection, TimeInterval interval,
            bool beginInclusive, bool endInclusive)
            where T : TimeInterval, new()
        {
            return collection.GetAllIntersecting(interval.BeginTime, interval.EndTime, beginInclusive, endInclusive);
        }

        public static ISortedEnumerable<T> GetAllIntersecting<T>(this IEnumerable<T> collection,
            DateTime beginTime, TimeSpan timeSpan)
            where T : TimeInterval, new()
        {
            return collection.GetAllIntersecting(beginTime, beginTime.Add(timeSpan));
        }

        public static ISortedEnumerable<T> GetAllIntersecting<T>(this IEnumerable<T> collection,
            DateTime beginTime, DateTime endTime)
            where T : TimeInterval, new()
        {
            // Passes false for both inclusive flags, whose meaning rests with IntersectsWith.
            return collection.GetAllIntersecting(beginTime, endTime, false, false);
        }

        public static ISortedEnumerable<T> GetAllIntersecting<T>(this IEnumerable<T> collection,
            DateTime beginTime, DateTime endTime, bool beginInclusive, bool endInclusive)
            where T : TimeInterval, new()
        {
            // Tries the collection itself as ISorted first, then the sequence a SortedEnumerable
            // wraps, so a wrapped C5 collection still gets the fast path.
            var rangeSec = collection as ISorted<T>;

            if (rangeSec == null)
            {
                var sorted = collection as SortedEnumerable<T>;
                if (sorted != null)
                    // ReSharper disable once SuspiciousTypeConversion.Global	
                    rangeSec = sorted.WrappedEnumerable as ISorted<T>;
            }

            if (rangeSec != null)
            {
                return DoGetAllIntersectingFast(rangeSec, beginTime, endTime, beginInclusive, endInclusive).ToSortedEnumerable();
            }

            return DoGetAllIntersectingSlow(collection, beginTime, endTime, beginInclusive, endInclusive).ToSortedEnumerable();
        }

        private static IEnumerable<T> DoGetAllIntersectingFast<T>(ISorted<T> array,
            DateTime beginTime, DateTime endTime, bool beginInclusive, bool endInclusive)
            where T : TimeInterval, new()
        {
            // A throwaway T with only BeginTime set serves as the search key for the collection's
            // comparer.
            var container = new T();
            container.BeginTime = beginTime;
            T item;

            // Starting from the greatest item not after the key catches an interval that begins
            // before beginTime but may reach into the range. With no such item the walk starts at
            // the first item, and an empty collection yields nothing.
            if (!array.TryWeakPredecessor(container, out item))
            {
                item = array.FirstOrDefault();
                if (item == null)
                    yield break;
            }

            // Walks successors until one begins at or after endTime. For example, with items 0–4,
            // 6–10 and 12–20 ordered by BeginTime and a range of 8–15, the walk starts at 6–10,
            // tests it and then 12–20, and stops when there is no successor.
            while (item.BeginTime < endTime)
            {
                if (item.IntersectsWith(beginTime, endTime, beginInclusive, endInclusive))
                    yield return item;

                T next;
                if (!array.TrySuccessor(item, out next))
                    yield break;
                item = next;
            }
        }

        // ReSharper disable once ReturnTypeCanBeEnumerable.Local
        private static IEnumerable<T> DoGetAllIntersectingSlow<T>(IEnumerable<T> array,
            DateTime beginTime, DateTime endTime, bool beginInclusive, bool endInclusive)
            where T : TimeInterval, new()
        {
            // Because this is an iterator, the null check and the warning run only when the
            // results are enumerated.
            if (array == null)
                yield break;

            if (!_warningGiven)
            {
                Trace.WriteLine("Warning: GetAllIntersecting is executing using IEnumerable. Investigate upgrading the collection to C5.ISorted.");
                _warningGiven = true;
            }

            // Tests every item, since nothing is known about the order.
            foreach (var item in array)
            {
                if (item.IntersectsWith(beginTime, endTime, beginInclusive, endInclusive))
                    yield return item;
            }
        }

        public static IEnumerable<T2> Convert<T1, T2>(this IEnumerable<T1> collection, Func<T1, T2> createNewItemFunction)
        {
            foreach (var item in collection)
                yield return createNewItemFunction(item);
        }

        public static ISortedEnumerable<T2> Convert<T1, T2>(this ISortedEnumerable<T1> collection, Func<T1, T2> createNewItemFunction)
        {
            // The cast makes overload resolution pick the IEnumerable Convert; without it this
            // method would call itself endlessly.
            return ((IEnumerable<T1>)collection).Convert(createNewItemFunction).ToSortedEnumerable();
        }

        public static T IntersectWith<T>(this T item, TimeInterval timeInterval, Func<T, T> cloneFunc)
            where T : TimeInterval
        {
            var newItem = cloneFunc(item);
            // Begin is the later of the two begins, and end is the earlier of the two ends but
            // never before that begin. For example, 10–20 clipped to 15–30 gives 15–20, while
            // 10–12 clipped to 15–30 gives a zero-length interval at 15. Both values are built as
            // UTC.
            newItem.BeginTime = new DateTime(Math.Max(item.BeginTime.Ticks, timeInterval.BeginTime.Ticks), DateTimeKind.Utc);
            newItem.EndTime = new DateTime(Math.Max(Math.Max(item.BeginTime.Ticks, timeInterval.BeginTime.Ticks), Math.Min(item.EndTime.Ticks, timeInterval.EndTime.Ticks)), DateTimeKind.Utc);

            return newItem;
        }
    }
}
