using System.Windows.Controls;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Interaction logic for DeviceComponent.xaml
    /// </summary>
    public partial class DeviceComponentControl : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DeviceComponentControl()
        {
            // All content comes from the XAML; the control has no code-behind logic.
            InitializeComponent();
        }
    }
}
