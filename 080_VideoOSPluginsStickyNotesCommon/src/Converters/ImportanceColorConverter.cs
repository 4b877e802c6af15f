/*
 * WPF binding converter that turns an importance color value into the brush
 * ImportanceColorProvider holds for it; converting back yields null.
 */
using VideoOS.Plugins.StickyNotes.Common.Configuration;
using VideoOS.Plugins.StickyNotes.Common.Providers;
using System;
using System.Globalization;
using System.Windows.Data;

namespace VideoOS.Plugins.StickyNotes.Common.Converters
{
    internal sealed class ImportanceColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Parses the value's text, so both the enum and its name as a string are accepted.
            return ImportanceColorProvider.GetByImportance((ImportanceLevel.ImportanceColor)Enum.Parse(typeof(ImportanceLevel.ImportanceColor), value.ToString()));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
