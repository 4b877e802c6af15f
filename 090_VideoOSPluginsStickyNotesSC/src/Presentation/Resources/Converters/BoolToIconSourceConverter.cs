/*
 * Picks the left-panel or right-panel arrow icon from a bool flag and the flow direction,
 * mirroring the choice in right-to-left layouts.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using VideoOS.Platform.UI.Controls;

namespace VideoOS.Plugins.StickyNotes.SC.Presentation.Resources.Converters
{
    internal sealed class BoolToIconSourceConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            VideoOSIconBuiltInSource iconSource = new VideoOSIconBuiltInSource();
            iconSource.Icon = VideoOSIconBuiltInSource.Icons.ArrowLeftPanel;
            // The default left arrow is kept unless there are at least two values, the first a
            // bool and the second a FlowDirection.
            if (values.Length > 1 && values[0] is bool && values[1] is FlowDirection)
            {
                // Right-to-left inverts the flag. For example, true with RightToLeft gives false
                // and so the right arrow, while true with LeftToRight keeps the left arrow.
                bool isWideView = (FlowDirection)values[1] == FlowDirection.RightToLeft ? !(bool)values[0] : (bool)values[0];
                iconSource.Icon = (isWideView)
                    ? VideoOSIconBuiltInSource.Icons.ArrowLeftPanel
                    : VideoOSIconBuiltInSource.Icons.ArrowRightPanel;
            }

            return iconSource;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
            CultureInfo culture)
        {
            VideoOSIconBuiltInSource iconSource = new VideoOSIconBuiltInSource();
            iconSource.Icon = VideoOSIconBuiltInSource.Icons.ArrowLeftPanel;
            // Returns a one-element array holding the result of comparing the incoming value with
            // a new left-arrow source. The cast throws if the value is of another type.
            return new object[] { (VideoOSIconBuiltInSource)value == iconSource };
        }
    }
}
