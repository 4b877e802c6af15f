/*
 * Four outcome levels.
 */
using VideoOS.Platform;

namespace VideoOS.RestrictedMedia.Plugin.SC.ViewModels.Create
{
    public enum Result
    {
        /// <summary>
        /// Zero value, so an unset Result reads None.
        /// </summary>
        None,
        Success,
        Warning,
        Error
    }
}
