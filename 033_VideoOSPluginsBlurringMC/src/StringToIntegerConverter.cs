/*
 * Converts bound text to an int and back to text, passing values that are already ints through
 * unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace VideoOS.Plugins.Blurring.MC
{
  /// <summary>
  /// Converter class for converting string to type <see cref="Int32"/>.
  /// </summary>
  public class StringToIntegerConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value is int)
        return (int) value;

      // Unparsable or null text, such as "12a", yields 0, because TryParse sets the result to zero
      // on failure.
      int.TryParse((string) value, out var result);
      return result;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return value.ToString();
    }
  }
}
