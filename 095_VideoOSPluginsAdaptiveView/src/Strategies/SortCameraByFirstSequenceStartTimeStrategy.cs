using System;
using System.Collections.Generic;
using System.Linq;
using VideoOS.Platform;
using VideoOS.Platform.Data;
using VideoOS.Plugins.AdaptiveView.Client;

namespace VideoOS.Plugins.AdaptiveView.Strategies
{
    /// <summary>
    /// Cameras whose first sequence starts earliest come first; equal start times keep the given order,
    /// and a camera without sequences goes last.
    /// </summary>
    public class SortCameraByFirstSequenceStartTimeStrategy : ISequenceSortStrategy
    {
        public List<FQID> SortSequences(Dictionary<FQID, IEnumerable<SequenceData>> sourceSequenceDictionary)
        {
            return sourceSequenceDictionary
                .OrderBy(pair => pair.Value.Select(s => s.StartDateTime).DefaultIfEmpty(DateTime.MaxValue).Min())
                .Select(pair => pair.Key)
                .ToList();
        }
    }
}
