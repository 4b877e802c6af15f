// The privacy page's view (its .xaml and code-behind were not in the first commit): the page's texts and the
// share / do-not-share choice, bound to PrivacySettingsViewModel, in their plainest form.
namespace VideoOS.Installer.ServerPagesSetupPlugin
{
    public partial class PrivacySettingsControl : System.Windows.Controls.UserControl
    {
        public PrivacySettingsControl()
        {
            InitializeComponent();
        }
    }
}
