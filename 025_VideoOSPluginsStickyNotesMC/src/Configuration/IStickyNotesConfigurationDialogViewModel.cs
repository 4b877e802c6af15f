/*
 * Describes what a dialog for adding or editing one importance level gives its view: the editable
 * name and color, the colors already taken, the title and button text, and save and close commands
 * gated by CanSave.
 */
using System.Collections.Generic;
using System.Windows.Input;
using VideoOS.Plugins.StickyNotes.Common.Configuration;

namespace VideoOS.Plugins.StickyNotes.MC.Configuration
{
    /// <summary>
    /// View model interface for a importance level category configuration dialog.
    /// </summary>
    public interface IStickyNotesConfigurationDialogViewModel
    {
        bool CanSave { get; }
        ICommand Close { get; }
        ImportanceLevel.ImportanceColor? Color { get; set; }
        string DialogTitle { get; }
        string Name { get; set; }
        ICommand Save { get; }
        string SaveButtonText { get; }
        IEnumerable<ImportanceLevel.ImportanceColor> UsedColors { get; }
    }
}
