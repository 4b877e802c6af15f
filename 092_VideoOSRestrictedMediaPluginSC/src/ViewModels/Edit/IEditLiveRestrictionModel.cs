/*
 * Read-only contract exposing a sequence of selected media models and a start time; callers can
 * read but not set either.
 */
using System;
using System.Collections.Generic;

using VideoOS.Platform;
using VideoOS.RestrictedMedia.Plugin.SC.Models;

namespace VideoOS.RestrictedMedia.Plugin.SC.ViewModels.Edit
{
    public interface IEditLiveRestrictionModel
    {
        IEnumerable<IRestrictedMediaModel> SelectedRestrictedLiveMediaModels { get; }
        DateTime StartTime { get; }
    }
}
