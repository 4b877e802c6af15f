using System;

namespace VideoOS.Plugins.Blurring.SC.Infrastructure.Interfaces
{
    /// <summary>
    /// How long a new blur lasts on a camera.
    /// </summary>
    internal interface IBlurDefaultTimeoutProvider
    {
        TimeSpan GetTimeout(Guid cameraId);
    }
}
