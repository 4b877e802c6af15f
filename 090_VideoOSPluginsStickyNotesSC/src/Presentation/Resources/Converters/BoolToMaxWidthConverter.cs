/*
 * Turns a bool into a MaxWidth: true gives int.MaxValue as a double, which leaves the width
 * practically unbounded, and false caps it at 160. ConvertBack returns true only for exactly
 * int.MaxValue, so 160 or any other width maps to false.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace VideoOS.Plugins.StickyNotes.SC.Presentation.Resources.Converters
{
    internal sealed class BoolToMaxWidthConverter : IValueConverter
    {
        private const int TrueMaxWidth = int.MaxValue;
        private const int FalseMaxWidth = 160;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            (bool)value ? (double)TrueMaxWidth : (double)FalseMaxWidth;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            (double)value == int.MaxValue;
    }
}
