/*
 * Toggles the expanded state of a hardware entry and shows or hides a device panel to match it.
 */
using System.Windows.Controls;
using System.Windows;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Interaction logic for SelectAndConfigureHardware.xaml
    /// </summary>
    public partial class HardwareSelectionAndConfigurationControl : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public HardwareSelectionAndConfigurationControl()
        {
            InitializeComponent();
        }

        private HardwareData ViewModel => DataContext as HardwareData;

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.ExpandComponents = !ViewModel.ExpandComponents;
            // selectionPanel keeps its first child fixed. The count checks make adding or removing
            // the second DevicePanelControl happen at most once per state, so repeated clicks
            // alternate between one and two children.
            if (ViewModel.ExpandComponents && selectionPanel.Children.Count == 1)
            {
                selectionPanel.Children.Add(new DevicePanelControl());
            }

            if (!ViewModel.ExpandComponents && selectionPanel.Children.Count == 2)
            {
                selectionPanel.Children.RemoveAt(1);
            }
        }
    }
}
