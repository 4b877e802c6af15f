/*
 * Returns a new StickyNoteDialogUserControl on each call and hands it to callers as
 * IStickyNoteDialogUserControl rather than as the concrete type.
 */
using VideoOS.Plugins.StickyNotes.SC.Infrastructure.Interfaces;
using VideoOS.Plugins.StickyNotes.SC.Presentation.Interfaces;
using VideoOS.Plugins.StickyNotes.SC.Presentation.Views;

namespace VideoOS.Plugins.StickyNotes.SC.Infrastructure.Providers
{
    class DialogUserControlProvider : IDialogUserControlProvider
    {
        public IStickyNoteDialogUserControl GetDialogUserControl()
        {
            return new StickyNoteDialogUserControl();
        }
    }
}
