// The privacy page's confirmation (its .xaml and code-behind were not in the first commit): asks once more before
// usage data is shared; Yes closes with true, No or closing with false.
using System.Windows;

namespace VideoOS.Installer.ServerPagesSetupPlugin
{
    public partial class ConfirmationDialog : Window
    {
        public ConfirmationDialog()
        {
            InitializeComponent();
            Title = Properties.Resources.PrivacySettingsConfirmationTitle;
            MessageText.Text = Properties.Resources.PrivacySettingsConfirmationQuestion;
            AcceptButton.Content = Properties.Resources.PrivacySettingsConfirmationAccept;
            CancelButton.Content = Properties.Resources.PrivacySettingsConfirmationCancel;
        }

        private void YesClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
