using System.Windows.Controls;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Interaction logic for UserPageControl.xaml
    /// </summary>
    public partial class UserPageControl : UserControl, IHavePassword
    {
        /// <summary>
        /// Layout and bindings live in the XAML; the added users list binds to the AddedUsers
        /// collection of the data context.
        /// </summary>
        public UserPageControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Exposes the password boxes through IHavePassword, since a PasswordBox password cannot be
        /// data bound.
        /// </summary>
        public System.Windows.Controls.PasswordBox PasswordBox => UserPasswordBox;

        public System.Windows.Controls.PasswordBox PasswordRepeatBox => UserPasswordRepeatBox;

        /// <summary>
        /// Hands the typed user to the view model; a Windows user has no picked identity here (the
        /// account picker behind the "..." button is not joined), so the view model resolves its name.
        /// </summary>
        private void AddButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (DataContext is UserPageViewModel viewModel &&
                viewModel.AddUser((UserPageViewModel.UserType)((ComboBoxItem)UserTypeComboBox.SelectedItem).Tag, UserNameBox._userNameTextBox.Text,
                                  UserPasswordBox.SecurePassword, UserPasswordRepeatBox.SecurePassword, roleComboBox.SelectedItem as string, null))
            {
                UserNameBox._userNameTextBox.Clear();
                UserPasswordBox.Clear();
                UserPasswordRepeatBox.Clear();
            }
        }
    }
}
