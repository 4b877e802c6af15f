/*
 * BuildSequences stores the camera list and a window of ten minutes either side of the playback
 * time, and reads each camera's sequences for it. GetSourceSequence rebuilds around the asked
 * interval's midpoint, reusing the stored cameras, then filters the stored sequences to the
 * interval.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VideoOS.Platform;
using VideoOS.Platform.Data;

namespace VideoOS.Plugins.AdaptiveView.Client
{
    /// <summary>
    /// Reads the recording sequences of the cameras for a span around the playback time once, and answers
    /// from them while the asked interval stays inside that span; an interval outside it reads again.
    /// </summary>
    public class SequenceManager : ISequenceManager
    {
        /// <summary>
        /// Half the width of the read window: playback 12:00 reads 11:50 to 12:10.
        /// </summary>
        private static readonly TimeSpan BuildSpan = TimeSpan.FromMinutes(10);
        /// <summary>
        /// One entry per camera read by the last build, replaced as a whole on each build.
        /// </summary>
        private readonly Dictionary<FQID, List<SequenceData>> _sequences = new Dictionary<FQID, List<SequenceData>>();
        private List<Item> _cameras = new List<Item>();
        /// <summary>
        /// Null until the first build, which makes the first GetSourceSequence read.
        /// </summary>
        private TimeInterval _builtInterval;

        public void BuildSequences(List<Item> cameras, DateTime playbackTime)
        {
            _cameras = cameras ?? throw new ArgumentNullException(nameof(cameras));
            _builtInterval = new TimeInterval(playbackTime - BuildSpan, playbackTime + BuildSpan);
            // Cleared first so cameras left out of the new list keep no entries from an earlier
            // build.
            _sequences.Clear();
            foreach (var camera in cameras)
                _sequences[camera.FQID] = new SequenceDataSource(camera).GetData(_builtInterval.BeginTime, _builtInterval.EndTime);
        }

        public Dictionary<FQID, IEnumerable<SequenceData>> GetSourceSequence(TimeInterval interval, List<FQID> cameras)
        {
            if (interval == null) throw new ArgumentNullException(nameof(interval));
            // Example: built 11:50 to 12:10, asked 12:05 to 12:15; not contained, so it rebuilds
            // around 12:10, reading 12:00 to 12:20. An interval over twenty minutes never fits, so
            // each such call reads again.
            if (_builtInterval == null || !_builtInterval.Contains(interval))
                BuildSequences(_cameras, interval.BeginTime + TimeSpan.FromTicks((interval.EndTime - interval.BeginTime).Ticks / 2));

            var result = new Dictionary<FQID, IEnumerable<SequenceData>>();
            foreach (var camera in cameras)
            {
                // Cameras the last build did not read are skipped.
                if (!_sequences.TryGetValue(camera, out var sequences))
                    continue;
                // Both ends inclusive: a sequence ending exactly at the interval's begin still
                // counts.
                var overlapping = sequences.Where(s => s.EndDateTime >= interval.BeginTime && s.StartDateTime <= interval.EndTime).ToList();
                // Cameras with no overlapping sequence are left out of the result rather than
                // given empty lists.
                if (overlapping.Count > 0)
                    result[camera] = overlapping;
            }
            return result;
        }
    }
}
