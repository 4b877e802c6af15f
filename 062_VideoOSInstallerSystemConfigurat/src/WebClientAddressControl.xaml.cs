/*
 * Code-behind for the web client address view; it only loads the XAML-defined layout and adds no
 * logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Interaction logic for WebClientAddressControl.xaml
    /// </summary>
    public partial class WebClientAddressControl : UserControl
    {
        public WebClientAddressControl()
        {
            InitializeComponent();
        }
    }   
}
