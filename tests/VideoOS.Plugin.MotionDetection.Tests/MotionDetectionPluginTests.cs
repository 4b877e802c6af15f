/*
 * Feeds synthetic 16x16 frames, each filled with a single byte value, into the motion detection
 * plugin and checks the motion events and metadata it produces. Each test builds its plugin
 * through Create, which records every PluginEvent as a type and time pair in _events. xUnit makes
 * a new class instance per test, so that list starts empty each time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VideoOS.Common.Integration.Definition;
using VideoOS.Common.Integration.Drivers;
using VideoOS.Common.Integration.Media;
using VideoOS.Plugin.MotionDetection;
using Xunit;

public class MotionDetectionPluginTests
{
    /// <summary>
    /// Frame n is stamped n seconds after this base time.
    /// </summary>
    private static readonly DateTime Start = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    private readonly List<(Guid type, DateTime time)> _events = new List<(Guid, DateTime)>();

    private class Frame : IFrame
    {
        public Frame(int index, byte value, bool keyframe = true)
        {
            Timestamp = Start.AddSeconds(index);
            IsKeyframe = keyframe;
            // Every pixel has the same value, so a change of value between frames changes the
            // whole image.
            Data = Enumerable.Repeat(value, 16 * 16).ToArray();
        }
        public DateTime Timestamp { get; }
        public bool IsKeyframe { get; }
        public int Width => 16;
        public int Height => 16;
        public byte[] Data { get; }
        public Dictionary<Guid, object> Metadata { get; } = new Dictionary<Guid, object>();
        /// <summary>
        /// Values are stored by metadata Id so that tests can look them up by the global ids.
        /// </summary>
        public void SetMetadata(FrameMetadata metadata) => Metadata[metadata.Id] = metadata.Value;
    }

    private class Log : IDeviceLog
    {
        public readonly List<string> Errors = new List<string>();
        public void LogInfo(string text) { }
        public void LogError(string text) => Errors.Add(text);
    }

    /// <summary>
    /// A log is optional; errors go to the one passed in so that a test can count them.
    /// </summary>
    private MotionDetectionPlugin Create(Log log = null)
    {
        var plugin = new MotionDetectionPlugin(log ?? new Log());
        plugin.PluginEvent += (s, e) => _events.Add((e.EventTypeId, e.Time));
        return plugin;
    }

    [Fact]
    public void ChangedFramesRaiseMotionStartedAndStopped()
    {
        var plugin = Create();
        foreach (var frame in new[] { new Frame(0, 10), new Frame(1, 200), new Frame(2, 200) })
            plugin.ProcessFrame(frame);

        // 10 then 200 is a change, so motion starts at frame 1's time. 200 again is no change, so
        // motion stops at frame 2's time.
        Assert.Equal(new[] { (BuiltInEventTypes.EventIDs.MotionStarted, Start.AddSeconds(1)), (BuiltInEventTypes.EventIDs.MotionStopped, Start.AddSeconds(2)) }, _events);
    }

    [Fact]
    public void DelayedMetadataTagsFramesInMotionWithLevels()
    {
        var plugin = Create();
        var frames = new[] { new Frame(0, 10), new Frame(1, 200), new Frame(2, 200) };
        foreach (var frame in frames)
            plugin.ProcessFrame(frame);
        // Run after processing, it tags the same frames with what was detected.
        plugin.AddMetadataDelayed(frames);

        // Only the frame where the change was seen is marked as in a motion sequence.
        Assert.Equal(new object[] { false, true, false }, frames.Select(f => f.Metadata[GlobalIDs.MotionSequenceGuid]));
        // A frame without motion gets no level entry at all.
        Assert.False(frames[0].Metadata.ContainsKey(GlobalIDs.MotionLevelGuid));
        Assert.Equal(100, ((byte[])frames[1].Metadata[GlobalIDs.MotionLevelGuid])[2]);
        // A null frame list throws instead of being treated as empty.
        Assert.Throws<ArgumentNullException>(() => plugin.AddMetadataDelayed(null));
    }

    [Fact]
    public void DisablingDuringMotionStopsItAtTheLastFrameTime()
    {
        var plugin = Create();
        plugin.ProcessFrame(new Frame(0, 10));
        plugin.ProcessFrame(new Frame(1, 200));
        // Disabling during motion ends it at the last processed frame's time, 1 s. The next frame
        // is ignored, so only two events exist.
        plugin.IsEnabled = false;
        plugin.ProcessFrame(new Frame(2, 10));

        Assert.Equal((BuiltInEventTypes.EventIDs.MotionStopped, Start.AddSeconds(1)), _events.Last());
        Assert.Equal(2, _events.Count);
    }

    [Fact]
    public void KeyframesOnlySkipsOtherFramesAndBadConfigurationIsRefused()
    {
        var log = new Log();
        var plugin = Create(log);
        // A threshold of 500 and a malformed document are both refused and logged, one error each.
        plugin.SetConfiguration("<motion threshold='500'/>");
        plugin.SetConfiguration("<motion");
        Assert.Equal(2, log.Errors.Count);

        plugin.SetConfiguration("<motion keyframesonly='true'/>");
        plugin.ProcessFrame(new Frame(0, 10));
        // With keyframes only, the changed non-keyframe is skipped, so no motion is detected.
        plugin.ProcessFrame(new Frame(1, 200, keyframe: false));
        Assert.Empty(_events);
    }
}
