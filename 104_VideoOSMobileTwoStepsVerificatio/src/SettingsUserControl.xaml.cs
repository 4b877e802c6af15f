/*
 * Code-behind for the email provider settings form. It subscribes to whichever
 * SettingsUserControlViewModel becomes its DataContext and unsubscribes from the one it replaces.
 * It keeps the PasswordBox and the view model's Password in step in both directions. Each
 * direction compares the values before writing, so the two change handlers do not keep triggering
 * each other. Keystrokes in the port box are filtered.
 */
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
            // Localization.Culture is static, so this sets the culture used by every later lookup
            // through Localization, not only the lookups made by this control.
            Localization.Culture = Thread.CurrentThread.CurrentUICulture;
            InitializeComponent();
            DataContextChanged += (s, e) =>
            {
                if (e.OldValue is SettingsUserControlViewModel old) old.PropertyChanged -= ViewModel_PropertyChanged;
                if (!(e.NewValue is SettingsUserControlViewModel viewModel)) return;
                viewModel.PropertyChanged += ViewModel_PropertyChanged;
                FillPassword();
            };
        }

        private SettingsUserControlViewModel ViewModel => DataContext as SettingsUserControlViewModel;

        /// <summary>
        /// A PasswordBox cannot be bound, so the box is filled from the view model here, when the
        /// DataContext is set and when the view model's Password changes (FillData, ClearData).
        /// </summary>
        private void FillPassword()
        {
            // A null password in the view model is shown as an empty box. The comparison stops an
            // unchanged value from being written back, which would raise PasswordChanged again.
            if (pbPassword.Password != (ViewModel.Password ?? string.Empty)) pbPassword.Password = ViewModel.Password ?? string.Empty;
        }

        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SettingsUserControlViewModel.Password)) FillPassword();
        }

        private void pbPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // The null check covers the time before a view model is attached, when PasswordChanged
            // can still fire.
            if (ViewModel != null && ViewModel.Password != pbPassword.Password) ViewModel.Password = pbPassword.Password;
        }

        private void txtSMTPServerPort_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var regex = new Regex("[^0-9.-]");
            // Any character other than a digit, '.' or '-' marks the input as handled, so it never
            // reaches the box. For example, "7" passes and "a" is blocked.
            e.Handled = regex.IsMatch(e.Text);
        }
    }
}
