/*
 * WPF code-behind for the SMS settings form. The constructor sets the resource culture before
 * building the XAML. Two PreviewTextInput handlers then swallow keystrokes that would break the
 * provider's sender and message-text limits.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using VideoOS.Mobile.TwoStepsVerification.Common;

namespace VideoOS.Mobile.TwoStepsVerification.SMSProvider
{
    /// <summary>
    /// Interaction logic for SettingsUserControl.xaml
    /// </summary>
    public partial class SettingsUserControl
    {
        public SettingsUserControl()
        {
            // Set before InitializeComponent so that Localization lookups use the thread's UI
            // culture.
            Localization.Culture = Thread.CurrentThread.CurrentUICulture;
            InitializeComponent();
        }

        private void txtSender_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {       
            // Marking the event handled drops the keystroke. A key is blocked when the box already
            // holds MaximumSenderSymbols (11) characters, or when the typed text is not only ASCII
            // letters and digits.
            if (((System.Windows.Controls.TextBox)sender).Text.Length >= TwoStepsSMSProvider.MaximumSenderSymbols || !Regex.Match(e.Text, "^[A-Za-z0-9]+$").Success)
            {
                e.Handled = true;
            }
        }

        // Text fields can contain up to 63 characters, if DCS 0 or 8
        // 63 characters for text is +2 characters for each newline (CR/LF)
        private void txtText_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The length ignores code placeholders and newlines, then adds 2 for each break
            // between non-empty lines. For example, "Code {0}\r\nBye" counts as 8 + 2 = 10. Typing
            // is blocked once this reaches 63.
            if (((System.Windows.Controls.TextBox)sender).Text.Replace(TwoStepsSMSProvider.CodeString, string.Empty).Replace(Environment.NewLine, string.Empty).Length + (((System.Windows.Controls.TextBox)sender).Text.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Length - 1) * 2 >= TwoStepsSMSProvider.MaximumTextSymbols)
            {
                e.Handled = true;
            }
        }
    }
}
