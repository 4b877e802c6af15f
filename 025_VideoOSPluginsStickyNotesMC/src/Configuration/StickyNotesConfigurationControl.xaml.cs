/*
 * Code-behind that builds the XAML-defined sticky-notes configuration control; the configuration
 * page returns a new instance of it from its control factory.
 */
using System.Windows.Controls;
using VideoOS.UI.Common.WPF.Utils.MvvmHelpers;

namespace VideoOS.Plugins.StickyNotes.MC.Configuration
{
    /// <summary>
    /// Interaction logic for StickyNotesConfigurationControl.xaml
    /// </summary>
    public partial class StickyNotesConfigurationControl : UserControl
    {
        public StickyNotesConfigurationControl()
        {
            InitializeComponent();
        }
    }
}
