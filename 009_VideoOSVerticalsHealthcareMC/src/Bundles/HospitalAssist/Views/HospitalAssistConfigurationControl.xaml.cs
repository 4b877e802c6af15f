/*
 * Code-behind for a WPF user control whose constructor only loads the XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace VideoOS.Verticals.Healthcare.MC.Bundles.HospitalAssist.Views
{
    /// <summary>
    /// Interaction logic for HospitalAssistConfigurationControl.xaml
    /// </summary>
    public partial class HospitalAssistConfigurationControl : UserControl
    {
        public HospitalAssistConfigurationControl()
        {
            InitializeComponent();
        }
   
    }
}
