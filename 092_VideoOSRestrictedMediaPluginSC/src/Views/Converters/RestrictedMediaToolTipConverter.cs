/*
 * Chooses the tooltip for a remove, edit or view button, in its live or playback wording, from a
 * bound flag that is true for live.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using VideoOS.RestrictedMedia.Plugin.SC.Resources;

namespace VideoOS.RestrictedMedia.Plugin.SC.Views.Converters
{
    public class RestrictedMediaToolTipConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string toolTipText = string.Empty;

            // Parsing the value's text accepts both a bool and a "True"/"false" string. Text that
            // is not a boolean leaves the tooltip empty, and a null value throws on ToString.
            if (bool.TryParse(value.ToString(), out bool isLive))
            {
                // The parameter match is exact and case-sensitive; any other parameter also gives
                // an empty tooltip.
                switch (parameter.ToString())
                {
                    case "remove":
                        toolTipText = isLive ? Strings.RestrictedMediaButtonRemoveLiveToolTip : Strings.RestrictedMediaButtonRemovePlaybackToolTip;
                        break;
                    case "edit":
                        toolTipText = isLive ? Strings.RestrictedMediaButtonEditLiveToolTip : Strings.RestrictedMediaButtonEditPlaybackToolTip;
                        break;
                    case "view":
                        toolTipText = isLive ? Strings.RestrictedMediaButtonViewLiveToolTip : Strings.RestrictedMediaButtonViewPlaybackToolTip;
                        break;
                }
            }

            return toolTipText;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
