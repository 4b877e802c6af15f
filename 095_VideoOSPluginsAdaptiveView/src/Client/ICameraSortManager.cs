using System.Collections.Generic;
using VideoOS.Platform;
using VideoOS.Platform.Data;

namespace VideoOS.Plugins.AdaptiveView.Client
{
    /// <summary>
    /// Orders cameras by their recording sequences with an exchangeable strategy.
    /// </summary>
    public interface ICameraSortManager
    {
        List<FQID> Sort(Dictionary<FQID, IEnumerable<SequenceData>> sourceSequenceDictionary);

        void ChangeStrategy(string key);
    }
}
