using System;
using System.Globalization;

namespace VideoOS.Utilities.DateTimeHelper
{
    /// <summary>
    /// Shows a time in the user's chosen time zone (part 092's time selection).
    /// </summary>
    public static class DateTimeFormatter
    {
        /// <summary>
        /// Converts the time into the given zone and formats it with the current culture. With
        /// expandWithYesterdayAndTomorrow, a date one day from today in that zone reads "Yesterday" or
        /// "Tomorrow" before the time of day; with showTimeZone the zone's name follows.
        /// </summary>
        public static string ConvertAndFormat(string format, TimeZoneInfo sourceTimeZoneInfo, DateTime toConvert,
            bool expandWithYesterdayAndTomorrow, bool showTimeZone)
        {
            var zone = sourceTimeZoneInfo ?? TimeZoneInfo.Local;
            var time = TimeZoneInfo.ConvertTime(toConvert, zone);
            var text = time.ToString(format, CultureInfo.CurrentCulture);
            if (expandWithYesterdayAndTomorrow)
            {
                var days = (time.Date - TimeZoneInfo.ConvertTime(DateTime.Now, zone).Date).Days;
                if (days == -1 || days == 1)
                    text = (days < 0 ? "Yesterday " : "Tomorrow ") + time.ToString("T", CultureInfo.CurrentCulture);
            }
            return showTimeZone ? text + " " + zone.DisplayName : text;
        }
    }
}
