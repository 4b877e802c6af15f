using System.Windows.Controls;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Interaction logic for ScanHardwareControl.xaml: the page's WPF content; everything it shows comes from the
    /// labels the page sets and the bindings to the view model set as DataContext.
    /// </summary>
    public partial class ScanHardwareControl : UserControl
    {
        public ScanHardwareControl()
        {
            InitializeComponent();
        }
    }
}
