/*
 * Converts between a bound text value and an int for WPF bindings.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace VideoOS.Plugins.Blurring.MC.Presentation.Resources.Converters
{
    public class StringToIntegerConverter: IValueConverter
    {
        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is int)
            {
                return (int)value;
            }
            // Text that does not parse, such as "12a", yields 0 because TryParse sets result to 0
            // on failure.
            int.TryParse((string)value, out var result);

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.ToString();
        }

        #endregion
    }
}
