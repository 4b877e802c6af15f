using System.Windows.Controls;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Interaction logic for HardwareComponent.xaml
    /// </summary>
    public partial class HardwareComponentControl : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public HardwareComponentControl()
        {
            // All content comes from the XAML; the control has no code-behind logic.
            InitializeComponent();
        }
    }
}
