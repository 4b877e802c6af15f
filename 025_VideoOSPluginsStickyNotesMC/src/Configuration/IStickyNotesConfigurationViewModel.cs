/*
 * Describes a configuration page that edits an ordered list of importance levels. It exposes
 * commands with matching Can flags for adding, editing, removing and reordering rows, the selected
 * row, change tracking, and the Fill and Clear calls that load and reset the page.
 */
using System.Collections.Generic;
using System.Windows.Input;
using VideoOS.Plugins.StickyNotes.Common.Configuration;

namespace VideoOS.Plugins.StickyNotes.MC.Configuration
{
    /// <summary>
    /// View model interface for a configuration site.
    /// </summary>
    public interface IStickyNotesConfigurationViewModel
    {
        ICommand Add { get; }
        bool CanDelete { get; }
        bool CanEdit { get; }
        bool CanPriorityDown { get; }
        bool CanPriorityUp { get; }
        ICommand Edit { get; }
        bool HasChanges { get; }
        List<ImportanceLevelViewModel> ImportanceLevelsSetting { get; set; }
        ICommand PriorityDown { get; }
        ICommand PriorityUp { get; }
        ICommand Remove { get; }
        ImportanceLevelViewModel SelectedImportanceLevel { get; set; }
        void AddImportanceLevel(ImportanceLevelViewModel viewModel);
        void Clear();
        void Fill();
        void UpdateImportanceLevel(ImportanceLevelViewModel viewModel);
    }
}
