/*
 * WPF dialog window that exposes ShowDialog and DataContext through an interface by forwarding
 * them to the base window. Code that depends only on that interface can open the dialog and attach
 * a view model.
 */
using System.Windows;
using VideoOS.Platform.UI.Controls;
using VideoOS.Plugins.StickyNotes.SC.Presentation.Interfaces;

namespace VideoOS.Plugins.StickyNotes.SC.Presentation.Views
{
    /// <summary>
    /// Interaction logic for StickyNoteDialogUserControl.xaml
    /// </summary>
    public partial class StickyNoteDialogUserControl : VideoOSDialog, IStickyNoteDialogUserControl
    {
        public StickyNoteDialogUserControl() => InitializeComponent();

        /// <summary>
        /// The explicit implementation returns the base window's result, which is true after the
        /// view model's confirm or delete handlers set DialogResult.
        /// </summary>
        bool? IStickyNoteDialogUserControl.ShowDialog() => base.ShowDialog();

        object IStickyNoteDialogUserControl.DataContext
        {
            get => DataContext;
            set => DataContext = value;
        }
    }
}
