/*
 * Six validation outcomes, from plain Ok or Error to specific selection cases.
 */
using VideoOS.Platform;
using VideoOS.RestrictedMedia.Plugin.SC.Models;


namespace VideoOS.RestrictedMedia.Plugin.SC.ViewModels
{
    public enum RestrictedMediaValidationState
    {
        /// <summary>
        /// Zero value, so an unassigned state reads Ok.
        /// </summary>
        Ok,
        Error,
        MultiServerCamerasSelected,
        FutureEndTimeSelected,
        FutureStartTimeSelected,
        ShowLiveTimeSelectionInfo
    }
}
