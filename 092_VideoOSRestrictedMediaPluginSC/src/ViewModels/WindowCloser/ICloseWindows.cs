/*
 * Settable close callback plus a completion flag, both assignable by callers.
 */
using System;

namespace VideoOS.RestrictedMedia.Plugin.SC.ViewModels.WindowCloser
{
    public interface ICloseWindows
    {
        Action Close { get; set; }
        bool FlowCompleted { get; set; }
    }
}
