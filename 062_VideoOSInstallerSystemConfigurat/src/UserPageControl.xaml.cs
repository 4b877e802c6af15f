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
    }
}
