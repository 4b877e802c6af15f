using System;
using VideoOS.Platform.Client;

namespace VideoOS.Plugins.AdaptiveView.Telemetry
{
    /// <summary>
    /// Usage telemetry of the adaptive view: plug-in init and shutdown, view open, playing and close, and how many
    /// cameras the view showed over the last minute of playback.
    /// </summary>
    public interface IAdaptiveViewAnalyzer
    {
        void SendInitEvent();

        void SendShutdownEvent();

        void SendOpenEvent(int cameraCount);

        void SendPlayingEvent(DateTime playbackTime, string playbackCommand, WindowInformation windowInformation);

        void SendCloseEvent(DateTime playbackTime, string playbackCommand, WindowInformation windowInformation);

        /// <summary>Records how many cameras were shown at a playback time.</summary>
        void AddData(int cameraCount, DateTime playbackTime);
    }
}
