/*
 * Defines the view model behind the importance level list: commands to add, edit, remove and
 * reorder levels, the Can flags that go with them, the selected level and a flag for unsaved
 * changes.
 */
using System.Collections.Generic;
using System.Windows.Input;
using VideoOS.Plugins.StickyNotes.Common.Presentation.ViewModels;

namespace VideoOS.Plugins.StickyNotes.MC.Presentation.Interfaces
{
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
