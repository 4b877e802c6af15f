using System.Collections.Generic;
using System.Collections.ObjectModel;
using VideoOS.UI.Common.WPF.Utils.MvvmHelpers;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// One section of the configuration summary: a header and the names configured under it
    /// (cameras, users, failed users).
    /// </summary>
    public class SingleSummaryControlViewModel : ViewModelBase
    {
        private string _emptySummaryDescription = string.Empty;

        public SingleSummaryControlViewModel(IEnumerable<string> summaryItems, string header)
        {
            SummaryItems = new ObservableCollection<string>(summaryItems ?? new string[0]);
            Header = header;
        }

        public string Header { get; }

        public ObservableCollection<string> SummaryItems { get; }

        /// <summary>
        /// Shown instead of the items when the section has none.
        /// </summary>
        public string EmptySummaryDescription
        {
            get => _emptySummaryDescription;
            set => SetProperty(ref _emptySummaryDescription, value);
        }

        public bool IsEmpty => SummaryItems.Count == 0;
    }
}
