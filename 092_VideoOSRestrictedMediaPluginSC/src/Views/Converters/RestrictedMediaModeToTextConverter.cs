/*
 * Picks the localized dialog title or action button caption for a restricted media mode. The
 * converter parameter chooses which text is wanted, "title" or "actionbutton", compared without
 * regard to case. Modes without a matching text, and any other parameter, produce an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using VideoOS.RestrictedMedia.Plugin.SC.Resources;
using VideoOS.RestrictedMedia.Plugin.SC.ViewModels;

namespace VideoOS.RestrictedMedia.Plugin.SC.Views.Converters
{
    public class RestrictedMediaModeToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Both parameter and value must be set: ToString on a null parameter, or the unboxing
            // cast on a null or non-mode value, throws instead of returning an empty string.
            var p = parameter.ToString();
            var restrictedMode = (RestrictedMediaMode)value;
            if (p.ToLower().Equals("title"))
            {
                switch (restrictedMode)
                {
                    // Exiting live falls through and shares the create-playback title.
                    case RestrictedMediaMode.CreatePlayback:
                    case RestrictedMediaMode.ExitLive:
                        return Strings.RestrictedMediaCreatePlaybackDialogTitle;
                    case RestrictedMediaMode.EditPlayback:
                        return Strings.RestrictedMediaEditPlaybackDialogTitle;
                    case RestrictedMediaMode.RemovePlayback:
                        return Strings.RestrictedMediaRemoveDialogTitle;
                    case RestrictedMediaMode.CreateLive:
                        return Strings.RestrictedMediaCreateLiveDialogTitle;
                    case RestrictedMediaMode.EditLive:
                        return Strings.RestrictedMediaEditLiveDialogTitle;
                    case RestrictedMediaMode.RemoveLive:
                        return Strings.RestrictedMediaRemoveLiveDialogTitle;
                    default:
                        return string.Empty;
                }
            }
            else if (p.ToLower().Equals("actionbutton"))
            {
                switch (restrictedMode)
                {
                    case RestrictedMediaMode.EditPlayback:
                    case RestrictedMediaMode.EditLive:
                        return Strings.RestrictedMediaButtonUpdate;
                    case RestrictedMediaMode.CreatePlayback:
                    case RestrictedMediaMode.CreateLive:
                        return Strings.RestrictedMediaButtonCreate;
                    // The remove modes and ExitLive land here, so those dialogs get no action
                    // caption from this converter.
                    default:
                        return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The text is for display only; converting back to a mode throws.
            throw new NotImplementedException();
        }
    }
}
