/*
 * WPF window code-behind with no logic of its own; its dialog layout is defined entirely in XAML.
 */
using System.Windows;

namespace VideoOS.Plugins.StickyNotes.MC.Presentation.Views;

/// <summary>
///     Interaction logic for StickyNotesConfigurationDialogControl.xaml
/// </summary>
public partial class StickyNotesConfigurationDialogControl : Window
{
    public StickyNotesConfigurationDialogControl()
    {
        // Builds the window's XAML-declared content.
        InitializeComponent();
    }
}
