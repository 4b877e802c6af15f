/*
 * Holds the ordered list of summary sections shown on the configuration finish page; because it is
 * an ObservableCollection, a bound view also picks up sections appended later through AddSummary.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VideoOS.UI.Common.WPF.Utils.MvvmHelpers;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    public class ConfigurationSummaryControlViewModel : ViewModelBase
    {
        private readonly ObservableCollection<SingleSummaryControlViewModel> _summaryViewModels = new ObservableCollection<SingleSummaryControlViewModel>();

        public ObservableCollection<SingleSummaryControlViewModel> SummaryViewModels
        {
            get
            {
                return _summaryViewModels;
            }
        }

        public ConfigurationSummaryControlViewModel()
        {
        }

        /// <summary>
        /// Copies the sections in enumeration order; a null sequence throws, but null items are
        /// added as they are.
        /// </summary>
        public ConfigurationSummaryControlViewModel(IEnumerable<SingleSummaryControlViewModel> viewModels)
        {
            if (viewModels == null)
            {
                throw new ArgumentNullException("viewModels");
            }
            foreach (var summaryControlViewModel in viewModels)
            {
                _summaryViewModels.Add(summaryControlViewModel);
            }
        }

        /// <summary>
        /// Appends at the end, after any sections given to the constructor.
        /// </summary>
        public void AddSummary(SingleSummaryControlViewModel summary)
        {
            _summaryViewModels.Add(summary);
        }
    }
}
