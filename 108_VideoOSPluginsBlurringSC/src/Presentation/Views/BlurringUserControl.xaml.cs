/*
 * Serves as the toolbar control for blurring. Its Close forwards to the BlurringViewModel set as
 * its DataContext, and any other DataContext makes the cast throw.
 */
using System.Windows;
using VideoOS.Plugins.Blurring.SC.Presentation.ViewModels;
using VideoOS.Platform.Client;

namespace VideoOS.Plugins.Blurring.SC.Presentation.Views
{
    public partial class BlurringUserControl : ToolbarPluginWpfUserControl
    {
        public BlurringUserControl()
        {
            InitializeComponent();
        }

        public override void Close()
        {
            ((BlurringViewModel)DataContext).Close();
        }
    }
}
