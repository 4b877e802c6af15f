/*
 * WPF user control code-behind with no logic of its own; its content is defined entirely in XAML.
 */
using System.Windows.Controls;

namespace VideoOS.Plugins.StickyNotes.MC.Presentation.Views;

/// <summary>
///     Interaction logic for StickyNotesConfigurationControl.xaml
/// </summary>
public partial class StickyNotesConfigurationControl : UserControl
{
    public StickyNotesConfigurationControl()
    {
        // Builds the control's XAML-declared content.
        InitializeComponent();
    }
}
