using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using VideoOS.Plugins.AdaptiveView.Factories;
using VideoOS.Platform;
using VideoOS.Platform.Data;

namespace VideoOS.Plugins.AdaptiveView.Client
{
    public class CameraSortManager : ICameraSortManager
    {
        [NotNull] private ISequenceSortStrategy _iSequenceSortStrategy;
        [NotNull] private readonly SortStrategyFactory _sortStrategyFactory;

        /// <summary>
        /// Initializes the camera sort manager
        /// </summary>
        /// <param name="sortStrategyFactory"></param>
        public CameraSortManager([NotNull] SortStrategyFactory sortStrategyFactory)
        {
            // A null factory is not checked here; it fails with NullReferenceException on the next
            // line.
            _sortStrategyFactory = sortStrategyFactory;
            // The default strategy is set at construction, so Sort works without ever calling
            // ChangeStrategy.
            _iSequenceSortStrategy = _sortStrategyFactory.GetDefaultStrategy();
        }

        /// <summary>
        /// Applies the current sorting strategy to the source sequence dictionary and returns the sorted FQID List
        /// </summary>
        /// <param name="sourceSequenceDictionary"></param>
        /// <returns>A sorted {FQID} List</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public List<FQID> Sort([NotNull] Dictionary<FQID, IEnumerable<SequenceData>> sourceSequenceDictionary)
        {
            if (sourceSequenceDictionary == null) throw new ArgumentNullException(nameof(sourceSequenceDictionary));
            // The order returned is entirely the strategy's; an empty dictionary is passed
            // straight through.
            return _iSequenceSortStrategy.SortSequences(sourceSequenceDictionary);
        }

        /// <summary>
        /// Changes the sorting behavior/ strategy
        /// </summary>
        /// <param name="key"></param>
        /// <exception cref="ArgumentException">Thrown when the key is not defined in the strategy factory</exception>
        public void ChangeStrategy([NotNull]  string key)
        {
            // An unknown key throws before assignment, so the previous strategy stays in effect.
            _iSequenceSortStrategy = _sortStrategyFactory.GetStrategy(key);
        }
    }
}
