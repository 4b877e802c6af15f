/*
 * Wraps a motion detector as a plugin: ProcessFrame feeds frames to the detector and drains its
 * start/stop transitions and motion level grids into shared lists, raising a plugin event per
 * transition. AddMetadataDelayed later flushes the detector and tags each given frame with the
 * in-motion flag from the latest transition at or before its timestamp, plus any level grid ending
 * exactly then. It then trims the transitions to the newest one and disposes the grids. Disabling
 * or a successful reconfiguration adds a stop at the last frame time if motion was on.
 */
#region Namespace inclusions

using System;
using System.Collections.Generic;
using System.Linq;

using VideoOS.Common.Integration.Drivers;
using VideoOS.Common.Integration.Media;
using VideoOS.Common.Integration.Plugins;
using VideoOS.Common.Media;
using VideoOS.Common.Integration.Definition;

#endregion Namespace inclusions

namespace VideoOS.Plugin.MotionDetection
{
    [Plugin("F020C881-72BF-4014-8504-2B4A5A658F1A")]
    public class MotionDetectionPlugin : IPlugin
    {
        private IMotionDetect motionDetect;
        /// <summary>
        /// Transition history in list order, seeded with a stop at DateTime.MinValue so a frame
        /// always finds a transition at or before it until the history is trimmed.
        /// </summary>
        private List<MotionTransition> motionEvents;
        private List<IMotionLevelGrid> motionLevelGrids;

        /// <summary>
        /// Volatile: writes from the IsEnabled setter become visible to ProcessFrame without
        /// locking.
        /// </summary>
        private volatile bool isEnabled = true;

        /// <summary>
        /// Mirrors the last reported transition so EnsureMotionStatusOff adds a stop only while a
        /// start is open.
        /// </summary>
        private MotionStatus motionStatus = MotionStatus.NotInMotion;
        private enum MotionStatus
        {
            InMotion,
            NotInMotion
        }

        /// <summary>
        /// Set for every non-null frame while enabled, including frames the keyframe filter skips;
        /// used as the time of forced stops.
        /// </summary>
        private DateTime lastFrameTime = DateTime.MinValue;

        public MotionDetectionPlugin(IDeviceLog logger)
        {
            // Only create unaccelerated motion detector for now
            motionDetect = MediaProcessingFactory.Instance.CreateMotionDetect(false, addMotionLevels: true, logger: logger);
            
            motionEvents = new List<MotionTransition>();
            motionEvents.Add(new MotionTransition(MotionTransition.TransitionType.MotionStopped, DateTime.MinValue));

            motionLevelGrids = new List<IMotionLevelGrid>();
        }

        public event EventHandler<PluginEventArgs> PluginEvent;

        /// <summary>
        /// Set the configuration from an xml string
        /// </summary>
        /// <param name="xmlConfig"></param>
        public void SetConfiguration(string xmlConfig)
        {
            // Only a successful parse closes an open motion sequence; a failed parse leaves the
            // status as it was.
            var result = motionDetect.Xml2Config(xmlConfig);
            if (result)
            {
                EnsureMotionStatusOff();
            }
        }

        /// <summary>
        /// Process a frame.
        /// </summary>
        /// <param name="frame"></param>
        public void ProcessFrame(IFrame frame)
        {
            if (!isEnabled || frame == null)
            {
                return;
            }
            
            // With the detector set to keyframes only, other frames skip detection but still
            // advance lastFrameTime.
            if (frame.IsKeyframe || !motionDetect.KeyframesOnly)
            {
                motionDetect.ProcessFrame(frame);

                ProcessMotionEvents();
            }

            lastFrameTime = frame.Timestamp;
        }

        public void AddMetadataDelayed(IFrame[] frames)
        {
            if (frames == null)
            {
                throw new ArgumentNullException(nameof(frames));
            }

            // Ending the stream lets the detector emit pending transitions and grids before they
            // are matched to frames.
            motionDetect.EndStream();
            ProcessMotionEvents();
            foreach (var frame in frames)
            {
                // Picks the last transition in list order not after the frame: with stop at
                // MinValue, start at t1 and stop at t3, a frame at t2 gets the start and is marked
                // in motion.
                var transition =
                    motionEvents.LastOrDefault(t => t.Time <= frame.Timestamp);

                if (transition == null)
                {
                    // Reached only when every stored transition is later than the frame; the
                    // message lists them all in round-trip format.
                    var allEvents = string.Join(" -> ", motionEvents.Select(e => string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:o} ({1})", e.Time, e.Transition)));
                    var message = string.Format(System.Globalization.CultureInfo.InvariantCulture, "No transition found at or before frame time. Frame time: {0:o}; Events: {1}", frame.Timestamp, allEvents);
                    throw new MotionPluginException(message);
                }


                var available = transition.Transition == MotionTransition.TransitionType.MotionStarted;
                frame.SetMetadata(new FrameMetadata(GlobalIDs.MotionSequenceGuid, available)); //boolean indication of being in Motion or not

                // Needs an exact EndTime match; frames without one get no level metadata.
                var level = motionLevelGrids.FirstOrDefault(mlg => mlg.EndTime == frame.Timestamp);
                if (level != null)
                {
                    frame.SetMetadata(new FrameMetadata(GlobalIDs.MotionLevelGuid, level.GetData(true)));
                }
            }

            if (motionEvents.Count > 1)
            {
                // Keep one event to cover frames that haven't come yet
                motionEvents.RemoveRange(0, motionEvents.Count - 1);
            }

            // Grids are dropped after each batch, so level data not matched to these frames is
            // lost.
            foreach (var motionLevelGrid in motionLevelGrids)
            {
                motionLevelGrid.Dispose();
            }
            motionLevelGrids.Clear();
        }

        private void ProcessMotionEvents()
        {
            // Draining empties the detector's lists; status ends up following the last transition
            // in the batch.
            var events = motionDetect.GetMotionEventsAndClearList();
            foreach (var ev in events)
            {
                switch(ev.Transition)
                {
                    case MotionTransition.TransitionType.MotionStarted:
                        OnMotion(BuiltInEventTypes.EventIDs.MotionStarted, ev.Time);
                        motionStatus = MotionStatus.InMotion;
                        break;
                    case MotionTransition.TransitionType.MotionStopped:
                        OnMotion(BuiltInEventTypes.EventIDs.MotionStopped, ev.Time);
                        motionStatus = MotionStatus.NotInMotion;
                        break;
                }

                motionEvents.Add(ev);
            }

            motionLevelGrids.AddRange(motionDetect.GetMotionLevelDataAndClearList());
        }

        public bool IsEnabled 
        { 
            get
            {
                return isEnabled;
            }
            set 
            { 
                isEnabled = value;
                // Forwards the state to the detector; on disable, an open sequence is closed.
                motionDetect.Enabled = value;
                if (!value)
                {
                    EnsureMotionStatusOff();
                }
            }
        }

        /// <summary>
        /// Ensure motion status is NotInMotion, and fire event if not.
        /// </summary>
        private void EnsureMotionStatusOff()
        {
            if (motionStatus == MotionStatus.InMotion)
            {
                // DateTime.MinValue if no frame has been seen yet.
                var time = lastFrameTime;
                OnMotion(BuiltInEventTypes.EventIDs.MotionStopped, time);
                motionEvents.Add(new MotionTransition(MotionTransition.TransitionType.MotionStopped, time));

                motionStatus = MotionStatus.NotInMotion;
            }
        }

        private void OnMotion(Guid eventTypeId, DateTime time)
        {
            // With no subscribers nothing is raised and no error occurs.
            PluginEvent?.Invoke(this, new PluginEventArgs(eventTypeId, time));
        }
    }
}
