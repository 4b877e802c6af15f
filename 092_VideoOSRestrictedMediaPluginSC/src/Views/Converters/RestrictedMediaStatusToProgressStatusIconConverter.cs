/*
 * Maps an operation Result to the built-in VideoOS icon shown as its progress status. None gives a
 * filled blank icon, Error an outlined error icon, and any other Result a highlighted done icon. A
 * null value yields null, and each call creates a new icon source.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using VideoOS.Platform.UI.Controls;
using VideoOS.RestrictedMedia.Plugin.SC.ViewModels.Create;

namespace VideoOS.RestrictedMedia.Plugin.SC.Views.Converters
{
    public class RestrictedMediaStatusToProgressStatusIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // Non-null values must be a Result; anything else throws on the cast.
            var result = (Result)value;

            return result == Result.None ? new VideoOSIconBuiltInSource { Icon = VideoOSIconBuiltInSource.Icons.BlankNoSelection, Appearance = VideoOSIconBuiltInSource.Appearances.Filled }
                : (result == Result.Error ? new VideoOSIconBuiltInSource { Icon = VideoOSIconBuiltInSource.Icons.ErrorOrCriticalBreakingEvent, Appearance = VideoOSIconBuiltInSource.Appearances.Outlined }
                    : new VideoOSIconBuiltInSource { Icon = VideoOSIconBuiltInSource.Icons.Done, Appearance = VideoOSIconBuiltInSource.Appearances.Highlighted });
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
