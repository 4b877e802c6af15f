/*
 * Shows a DateTime in the binding culture's "g" short date and time pattern and parses it back
 * with the same pattern. The DateFormat constant matches the literal, and because "g" has no
 * seconds, a round trip drops them.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace VideoOS.Plugins.StickyNotes.SC.Presentation.Resources.Converters
{
  internal sealed class DateTimeToNoteDateConverter : IValueConverter
  {
    public const string DateFormat = "g";
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
        ((DateTime) value).ToString("g", culture);

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
      DateTime.ParseExact(value.ToString()!, "g", culture);
  }
}
