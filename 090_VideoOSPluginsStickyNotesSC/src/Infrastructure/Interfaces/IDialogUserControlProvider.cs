/*
 * Contract that supplies the user control used as the sticky note dialog.
 */
using VideoOS.Plugins.StickyNotes.SC.Presentation.Interfaces;

namespace VideoOS.Plugins.StickyNotes.SC.Infrastructure.Interfaces
{
    internal interface IDialogUserControlProvider
    {
        IStickyNoteDialogUserControl GetDialogUserControl();
    }
}
