/*
 * Provides the notice that BlurreableView adds as an overlay on a blurred live view.
 */
using System.Windows.Controls;

namespace VideoOS.Plugins.Blurring.SC.Presentation.Views
{
    public partial class BlurredViewNotificationControl : UserControl
    {
        public BlurredViewNotificationControl()
        {
            InitializeComponent();
        }
    }
}
