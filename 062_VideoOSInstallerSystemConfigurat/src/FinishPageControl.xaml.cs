/*
 * Code-behind for the finish page view; it only loads the XAML-defined layout and has no logic of
 * its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Interaction logic for FinishPageControl.xaml
    /// </summary>
    public partial class FinishPageControl : UserControl
    {
        public FinishPageControl()
        {
            InitializeComponent();
        }
    }
}
