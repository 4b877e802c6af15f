/*
 * Decides whether an importance color may be picked. The first binding value is the color, the
 * second is the color of the level being edited or null, and the third is the collection of colors
 * already in use.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

using VideoOS.Plugins.StickyNotes.Common.Domain;

namespace VideoOS.Plugins.StickyNotes.MC.Presentation.Resources.Converters
{
    internal class ImportanceEnabledConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var selectedColor = (ImportanceLevel.ImportanceColor)Enum.Parse(typeof(ImportanceLevel.ImportanceColor), values[0].ToString());
            ImportanceLevel.ImportanceColor? editingLevelColor = values[1] == null ? (ImportanceLevel.ImportanceColor?)null : (ImportanceLevel.ImportanceColor)Enum.Parse(typeof(ImportanceLevel.ImportanceColor), values[1].ToString());
            // A color is enabled when no level uses it yet, or when it is the edited level's own
            // color. Example: Red in use while editing a Red level gives true; the same Red while
            // adding, with null, gives false.
            return !((IEnumerable<ImportanceLevel.ImportanceColor>)values[2]).Contains(selectedColor) || selectedColor == editingLevelColor;
        }

        /// <summary>
        /// The binding is one-way only; nothing is written back.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
