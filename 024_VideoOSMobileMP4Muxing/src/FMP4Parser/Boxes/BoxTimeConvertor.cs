using System;
using System.Runtime.CompilerServices;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes
{
    /// <summary>
    /// Basic box time convertors helper
    /// </summary>
    public static class BoxTimeConvertor
    {
        /// <summary>
        /// Base date (box uses 1904)
        /// </summary>
        public static readonly DateTime BaseDateTimeUtc = new DateTime(1904, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Box time to utc
        /// </summary>
        /// <param name="boxTime"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static DateTime FromBoxTime(ulong boxTime)
        {
            // Box time counts seconds from 1904-01-01 UTC, so 0 gives that date and 86400 gives
            // 1904-01-02.
            return BaseDateTimeUtc.AddSeconds(boxTime);
        }

        /// <summary>
        /// Convert UTC time to boxTime
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static ulong ToBoxTime(this DateTime dateTime)
        {
            //ReSharper disable once PossibleLossOfFraction
            return (ulong)(dateTime - BaseDateTimeUtc).TotalSeconds;
        }

        /// <summary>
        /// Convert box duration to timespan
        /// </summary>
        /// <param name="boxDuration"></param>
        /// <param name="timeScale"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static TimeSpan FromBoxDuration(ulong boxDuration, ulong timeScale)
        {
            // Duration is in timescale units. With a timescale of 90000, 180000 units give 2
            // seconds. A timescale of 0 makes the division infinite, and TimeSpan.FromSeconds then
            // throws.
            return TimeSpan.FromSeconds((double)boxDuration/timeScale);
        }

        /// <summary>
        /// Convert timespan to box duration
        /// </summary>
        /// <param name="duration"></param>
        /// <param name="timeScale"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static ulong ToBoxDuration(this TimeSpan duration, ulong timeScale)
        {
            //ReSharper disable once PossibleLossOfFraction
            return (ulong)(duration.TotalSeconds * timeScale);
        }
    }
}
