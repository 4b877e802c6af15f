/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Interaction logic for UserNameTextBoxWithButton.xaml
    /// </summary>
    public partial class UserNameTextBoxWithButton : UserControl
    {
        public UserNameTextBoxWithButton()
        {
            InitializeComponent();
        }
    }
}
