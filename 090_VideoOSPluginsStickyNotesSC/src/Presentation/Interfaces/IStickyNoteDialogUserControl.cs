/*
 * Contract for the sticky note dialog control: ShowDialog returns a nullable bool, and DataContext
 * can be set.
 */
namespace VideoOS.Plugins.StickyNotes.SC.Presentation.Interfaces
{
    internal interface IStickyNoteDialogUserControl
    {
        bool? ShowDialog();
        object DataContext { get; set; }
    }
}
