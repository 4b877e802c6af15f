/*
 * Defines what the dialog for one importance level exposes: its name and colour, the colours
 * already taken, the title and button text, and the save and close commands.
 */
using System.Collections.Generic;
using System.Windows.Input;
using static VideoOS.Plugins.StickyNotes.Common.Domain.ImportanceLevel;

namespace VideoOS.Plugins.StickyNotes.MC.Presentation.Interfaces
{
    public interface IStickyNotesConfigurationDialogViewModel
    {
        bool CanSave { get; }

        ICommand Close { get; }

        ImportanceColor? Color { get; set; }

        string DialogTitle { get; }

        string Name { get; set; }

        ICommand Save { get; }

        string SaveButtonText { get; }

        IEnumerable<ImportanceColor> UsedColors { get; }
    }
}
