using System.Collections.Generic;
using VideoOS.Platform;
using VideoOS.Platform.Data;

namespace VideoOS.Plugins.AdaptiveView.Client
{
    /// <summary>
    /// One way of ordering cameras by their recording sequences.
    /// </summary>
    public interface ISequenceSortStrategy
    {
        List<FQID> SortSequences(Dictionary<FQID, IEnumerable<SequenceData>> sourceSequenceDictionary);
    }
}
