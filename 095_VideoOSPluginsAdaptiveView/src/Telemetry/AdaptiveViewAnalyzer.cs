/*
 * Turns the view's events into named events with string properties and passes them to the
 * connector's Send. AddData feeds camera counts into the moving list by playback time; playing and
 * close events take a snapshot of those counts and report how many there are, their average and
 * their maximum.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using VideoOS.Platform.Client;

namespace VideoOS.Plugins.AdaptiveView.Telemetry
{
    /// <summary>
    /// Builds the adaptive view's telemetry events and sends them through the connector; playing and close events
    /// carry the camera counts of the moving list.
    /// </summary>
    public class AdaptiveViewAnalyzer : IAdaptiveViewAnalyzer
    {
        private readonly TelemetryConnector _connector;
        private readonly MovingList _cameraCounts;

        public AdaptiveViewAnalyzer(TelemetryConnector connector, MovingList cameraCounts)
        {
            _connector = connector ?? throw new ArgumentNullException(nameof(connector));
            _cameraCounts = cameraCounts ?? throw new ArgumentNullException(nameof(cameraCounts));
        }

        /// <summary>
        /// Init and Shutdown carry an empty property set.
        /// </summary>
        public void SendInitEvent() => _connector.Send("Init", new Dictionary<string, string>());

        public void SendShutdownEvent() => _connector.Send("Shutdown", new Dictionary<string, string>());

        /// <summary>
        /// Invariant culture keeps the number free of locale formatting.
        /// </summary>
        public void SendOpenEvent(int cameraCount) =>
            _connector.Send("Open", new Dictionary<string, string> { ["Cameras"] = cameraCount.ToString(CultureInfo.InvariantCulture) });

        public void SendPlayingEvent(DateTime playbackTime, string playbackCommand, WindowInformation windowInformation) =>
            _connector.Send("Playing", PlaybackProperties(playbackTime, playbackCommand, windowInformation));

        public void SendCloseEvent(DateTime playbackTime, string playbackCommand, WindowInformation windowInformation) =>
            _connector.Send("Close", PlaybackProperties(playbackTime, playbackCommand, windowInformation));

        /// <summary>
        /// MovingList.Add takes the time first; how far back samples reach is set by whoever built
        /// the list.
        /// </summary>
        public void AddData(int cameraCount, DateTime playbackTime) => _cameraCounts.Add(playbackTime, cameraCount);

        private Dictionary<string, string> PlaybackProperties(DateTime playbackTime, string playbackCommand, WindowInformation windowInformation)
        {
            // One snapshot, so Samples, AverageCameras and MaxCameras all come from the same
            // values even if AddData runs meanwhile.
            var counts = _cameraCounts.Values;
            // Counts 2, 3, 3 give Samples 3, AverageCameras 2.7 (format 0.#) and MaxCameras 3; an
            // empty list gives 0 for both, since Average and Max throw on no elements. Window is
            // null when windowInformation or its controller is missing.
            return new Dictionary<string, string>
            {
                ["PlaybackTime"] = playbackTime.ToString("o", CultureInfo.InvariantCulture),
                ["Command"] = playbackCommand,
                ["Window"] = windowInformation?.PlaybackControllerFQID?.ObjectId.ToString(),
                ["Samples"] = counts.Count.ToString(CultureInfo.InvariantCulture),
                ["AverageCameras"] = (counts.Count == 0 ? 0 : counts.Average()).ToString("0.#", CultureInfo.InvariantCulture),
                ["MaxCameras"] = (counts.Count == 0 ? 0 : counts.Max()).ToString(CultureInfo.InvariantCulture),
            };
        }
    }
}
