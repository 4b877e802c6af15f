using System;
using System.Collections;
using System.Collections.Generic;

namespace VideoOS.RemoteClient.UI.Common.WPF.Timeline.InterfaceData
{
    /// <summary>
    /// A span of time from BeginTime lasting TimeSpan. TimeSpan.MaxValue means open-ended: EndTime
    /// then reads DateTime.MaxValue. Setting EndTime changes TimeSpan, setting BeginTime keeps it.
    /// </summary>
    public class TimeInterval
    {
        public DateTime BeginTime { get; set; }

        public TimeSpan TimeSpan { get; set; }

        public DateTime EndTime
        {
            get { return TimeSpan >= DateTime.MaxValue - BeginTime ? DateTime.MaxValue : BeginTime + TimeSpan; }
            set { TimeSpan = value - BeginTime; }
        }

        /// <summary>
        /// True when the interval overlaps beginTime..endTime; touching at beginTime or endTime counts
        /// only when that end is inclusive.
        /// </summary>
        public bool IntersectsWith(DateTime beginTime, DateTime endTime, bool beginInclusive, bool endInclusive)
        {
            bool afterBegin = beginInclusive ? EndTime >= beginTime : EndTime > beginTime;
            bool beforeEnd = endInclusive ? BeginTime <= endTime : BeginTime < endTime;
            return afterBegin && beforeEnd;
        }
    }

    /// <summary>A sequence known to be ordered by BeginTime.</summary>
    public interface ISortedEnumerable<out T> : IEnumerable<T>
    {
    }

    public class SortedEnumerable<T> : ISortedEnumerable<T>
    {
        public SortedEnumerable(IEnumerable<T> wrappedEnumerable)
        {
            WrappedEnumerable = wrappedEnumerable;
        }

        public IEnumerable<T> WrappedEnumerable { get; }

        public IEnumerator<T> GetEnumerator() => WrappedEnumerable.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public static class SortedEnumerableExtension
    {
        /// <summary>Marks a sequence the caller knows to be sorted; it is not sorted here.</summary>
        public static ISortedEnumerable<T> ToSortedEnumerable<T>(this IEnumerable<T> collection) => new SortedEnumerable<T>(collection);
    }
}
