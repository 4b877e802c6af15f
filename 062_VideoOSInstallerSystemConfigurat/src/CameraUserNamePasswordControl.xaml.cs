using System.Windows;
using System.Windows.Controls;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Interaction logic for CameraUserNamePasswordControl.xaml: the page's WPF content; everything it shows comes from the
    /// labels the page sets and the bindings to the view model set as DataContext.
    /// </summary>
    public partial class CameraUserNamePasswordControl : UserControl
    {
        public CameraUserNamePasswordControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A PasswordBox cannot be bound: each row's box is filled from the row's Password when it
        /// appears, and every change is handed back to the row as a new SecureString.
        /// </summary>
        private void RowPassword_Loaded(object sender, RoutedEventArgs e)
        {
            var box = (PasswordBox)sender;
            if (box.DataContext is IUserInformation user && user.Password != null)
            {
                box.Password = user.Password.ConvertToUnsecureString();
            }
        }

        private void RowPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            var box = (PasswordBox)sender;
            if (box.DataContext is IUserInformation user)
            {
                user.Password?.Dispose();
                user.Password = box.SecurePassword;
            }
        }
    }
}
