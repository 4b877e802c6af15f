using System.Windows.Controls;

namespace VideoOS.Plugins.StickyNotes.SC.Presentation.Views
{
    public partial class ResourceHolderUserControl : UserControl { public ResourceHolderUserControl() { InitializeComponent(); } }
}
