using System.Windows.Controls;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Used when displaying hardware channels.
    /// </summary>
    public partial class HardwareErrorComponentControl : UserControl
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public HardwareErrorComponentControl()
        {
            // Empty content; the visible layout is supplied elsewhere.
            InitializeComponent();
        }
    }
}
