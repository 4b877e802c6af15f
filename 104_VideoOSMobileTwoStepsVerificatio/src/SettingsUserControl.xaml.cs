using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using DetailUserControl = System.Windows.Controls.UserControl;

namespace VideoOS.Mobile.TwoStepsVerification.EMailProvider
{
    /// <summary>
    /// Interaction logic for SettingsUserControl.xaml
    /// </summary>
    public partial class SettingsUserControl : DetailUserControl
    {
        public SettingsUserControl()
        {
            // Set before InitializeComponent so the static label bindings resolve in the UI
            // culture.
            Localization.Culture = Thread.CurrentThread.CurrentUICulture;
            InitializeComponent();
        }

        /// <summary>
        /// Blocks any typed character other than digits, dot and minus; pasted text is not filtered
        /// here, so the binding to an int still has to reject bad input.
        /// </summary>
        private void txtSMTPServerPort_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var regex = new Regex("[^0-9.-]");
            e.Handled = regex.IsMatch(e.Text);
        }
    }
}
