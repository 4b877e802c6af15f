/*
 * Window that hosts the add/edit importance-level dialog; it only loads its XAML, and the dialog
 * view model's commands close it.
 */
using System.Windows;

namespace VideoOS.Plugins.StickyNotes.MC.Configuration
{
    /// <summary>
    /// Interaction logic for StickyNotesConfigurationDialogControl.xaml
    /// </summary>
    public partial class StickyNotesConfigurationDialogControl : Window
    {
        public StickyNotesConfigurationDialogControl()
        {
            InitializeComponent();
        }
    }
}
