using System.Windows.Controls;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Used to make it possible to extend the <see cref="HardwareComponentsControl"/>. Inherits from UserControl. 
    /// </summary>
    public partial class DevicePanelControl : UserControl
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public DevicePanelControl()
        {
            // Empty content; the control is a base for other controls to derive from.
            InitializeComponent();
        }
    }
}
