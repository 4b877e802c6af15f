using System;
using System.Collections.Generic;
using VideoOS.Plugins.AdaptiveView.Client;
using VideoOS.Plugins.AdaptiveView.Strategies;

namespace VideoOS.Plugins.AdaptiveView.Factories
{
    /// <summary>
    /// Sort behaviors factory
    /// </summary>
    public class SortStrategyFactory
    {
        private readonly Dictionary<string, ISequenceSortStrategy> _strategyRepository;

        /// <summary>
        /// Initialize the strategy factory
        /// </summary>
        public SortStrategyFactory()
        {
            // Keys are case-sensitive (default comparer); GetDefaultStrategy relies on the
            // "SortCameraBySequenceST" entry existing.
            _strategyRepository = new Dictionary<string, ISequenceSortStrategy>
            {
                {"SortCameraBySequenceST", new SortCameraByFirstSequenceStartTimeStrategy()}
            };
        }

        /// <summary>
        /// Returns a sorting strategy provided the key. ArgumentException is thrown in case the key is not mapped to any sorting strategy
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public ISequenceSortStrategy GetStrategy(string key)
        {
            // A null key makes TryGetValue throw ArgumentNullException instead of the
            // ArgumentException below.
            if (!_strategyRepository.TryGetValue(key, out ISequenceSortStrategy sortStrategy))
                throw new ArgumentException(key);

            return sortStrategy;
        }

        /// <summary>
        /// Returns the default sorting strategy
        /// </summary>
        /// <returns></returns>
        public ISequenceSortStrategy GetDefaultStrategy()
        {
            // Throws KeyNotFoundException if the "SortCameraBySequenceST" entry is ever removed or
            // renamed in the constructor, so both must change together.
            return _strategyRepository["SortCameraBySequenceST"];
        }
    }
}
