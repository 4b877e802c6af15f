namespace VideoOS.Mobile.UI.Enums
{
    /// <summary>
    /// Enum used by ServerInfo to specify which format a DateTime should be formatted with. 
    /// For instance, for formatting it to show only short time
    /// </summary>
    public enum DateTimeFormatType
    {
        /// <summary>
        /// Hours and minutes, formatted according to the systems language settings
        /// </summary>
        ShortTime,
        /// <summary>
        /// Hours, minutes and seconds, formatted according to the systems language settings
        /// </summary>
        LongTime,
        /// <summary>
        /// Day, month and year, formatted according to the systems language settings. But without day and time names
        /// </summary>
        ShortDate,
        /// <summary>
        /// Day, month and year, formatted according to the systems language settings
        /// </summary>
        LongDate,
        /// <summary>
        /// Date and time. See ShortTime and ShortDate
        /// </summary>
        TimeAndDate
    }
}
