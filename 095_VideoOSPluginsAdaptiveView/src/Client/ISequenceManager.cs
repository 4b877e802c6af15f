using System;
using System.Collections.Generic;
using VideoOS.Platform;
using VideoOS.Platform.Data;

namespace VideoOS.Plugins.AdaptiveView.Client
{
    /// <summary>
    /// Keeps the recording sequences of the view's cameras around the playback time.
    /// </summary>
    public interface ISequenceManager
    {
        /// <summary>Reads the sequences of the cameras around the playback time.</summary>
        void BuildSequences(List<Item> cameras, DateTime playbackTime);

        /// <summary>The cameras that have sequences overlapping the interval, with those sequences.</summary>
        Dictionary<FQID, IEnumerable<SequenceData>> GetSourceSequence(TimeInterval interval, List<FQID> cameras);
    }
}
