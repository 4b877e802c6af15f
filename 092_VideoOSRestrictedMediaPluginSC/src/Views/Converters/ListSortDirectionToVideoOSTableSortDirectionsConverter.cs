/*
 * Converts sort directions between WPF's ListSortDirection and the VideoOS table's SortDirections,
 * in both binding directions. Descending maps to Descending, and every other value of the expected
 * enum maps to Ascending.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Data;
using VideoOS.Platform.UI.Controls;

namespace VideoOS.RestrictedMedia.Plugin.SC.Views.Converters
{
    public class ListSortDirectionToVideoOSTableSortDirectionsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ListSortDirection direction;

            if (value is ListSortDirection)
            {
                direction = (ListSortDirection)value;
            }
            else
            {
                // Binding.DoNothing leaves the target untouched, so null or a value of another
                // type keeps the table's current sort instead of resetting it.
                return Binding.DoNothing;
            }

            return direction == ListSortDirection.Descending ? VideoOSTable.SortDirections.Descending : VideoOSTable.SortDirections.Ascending;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            VideoOSTable.SortDirections direction;

            if (value is VideoOSTable.SortDirections)
            {
                direction = (VideoOSTable.SortDirections)value;
            }
            else
            {
                // The same rule applies on the way back: the source property keeps its value when
                // the input is not a SortDirections.
                return Binding.DoNothing;
            }

            return direction == VideoOSTable.SortDirections.Descending ? ListSortDirection.Descending : ListSortDirection.Ascending;
        }
    }
}
