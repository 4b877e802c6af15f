using System.Windows.Controls;

namespace VideoOS.Plugins.StickyNotes.SC.Presentation.Views
{
    /// <summary>
    /// Interaction logic for StickyNoteUserControl.xaml
    /// </summary>
    public partial class StickyNoteUserControl : UserControl { public StickyNoteUserControl() { InitializeComponent(); } }
}
