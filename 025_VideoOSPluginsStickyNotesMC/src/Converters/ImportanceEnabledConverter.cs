/*
 * Decides whether a color option in the dialog is enabled. The values are the option's color, the
 * selected color (which may be null) and the colors that other levels use.
 */
using System;
using System.Windows.Data;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using VideoOS.Plugins.StickyNotes.Common.Configuration;

namespace VideoOS.Plugins.StickyNotes.MC.Converters
{
    internal class ImportanceEnabledConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Parsing the ToString text accepts either an enum value or its name.
            ImportanceLevel.ImportanceColor currentColor = (ImportanceLevel.ImportanceColor)Enum.Parse(typeof(ImportanceLevel.ImportanceColor), values[0].ToString());
            ImportanceLevel.ImportanceColor? selectedColor = values[1] == null ? (ImportanceLevel.ImportanceColor?)null : (ImportanceLevel.ImportanceColor?)Enum.Parse(typeof(ImportanceLevel.ImportanceColor), values[1].ToString());
            IEnumerable<ImportanceLevel.ImportanceColor> usedColors = (IEnumerable<ImportanceLevel.ImportanceColor>)values[2];

            // For example, with used colors {A, B} and A selected, option A is enabled, B is
            // disabled and C is enabled.
            return !usedColors.Contains(currentColor) || currentColor == selectedColor;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
