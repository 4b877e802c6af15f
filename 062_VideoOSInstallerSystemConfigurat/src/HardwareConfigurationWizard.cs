using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms.Integration;
using VideoOS.Installer.Logging;
using VideoOS.Installer.UI.Framework;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// A windows forms page for configuring selected hardware.
    /// </summary>
    public partial class HardwareConfigurationWizard : WizardPageBase
    {
        /// <summary>
        /// This initializer's instance is replaced in the constructor before use.
        /// </summary>
        private HardwareSelectionAndConfigurationPageControl _wpfControl = new HardwareSelectionAndConfigurationPageControl();
        private ElementHost _elementHost;
        private HardwareConfigurationViewModel _viewModel;

        /// <summary>
        /// Constructor
        /// </summary>
        public HardwareConfigurationWizard()
        {
            InitializeComponent();
            PageName = "HardwareConfigurationPage";

            // The WPF page control is hosted inside the Windows Forms wizard page through an
            // ElementHost filling the whole page.
            _elementHost = new ElementHost();
            _elementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            WizardPage.Controls.Add(_elementHost);

            _wpfControl = new HardwareSelectionAndConfigurationPageControl();
            _elementHost.Child = _wpfControl;

            // The view model must exist before SetResources runs, which calls into it.
            _viewModel = new HardwareConfigurationViewModel();
            _wpfControl.DataContext = _viewModel;
            SetResources();
        }

        /// <summary>
        /// Method triggered when jumping to next page. Used to collect parameters. Returns the chosen
        /// hardware settings.
        /// </summary>
        /// <returns>(<see cref="ServerParameters.ConfiguredHardware "/>, string), containing configured hardware</returns>
        public override Dictionary<string, string> CollectParameters()
        {
            // Returns every hardware item on the page, added and failed alike, with any names the
            // user changed.
            return new Dictionary<string, string>()
            {
                {ServerParameters.ConfiguredHardware.ToString(), HardwareConfigurations.GetAsXml(_viewModel.HardwareConfiguration) }
            };
        }

        /// <summary>
        /// Method triggered when jumping to this page. Used to handle parameters. Gets the chosen hardware.
        /// </summary>
        /// <param name="parameters"><see cref="Dictionary{String, String}"/></param>
        public override void SetParameters(Dictionary<string, string> parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            // Gets hardware added during hardware configuration
            string hardwareAdded;
            // Nothing is shown when the added hardware key is missing.
            if (parameters.TryGetValue(ServerParameters.AddedHardware.ToString(), out hardwareAdded))
            {
                // Bad XML is only logged; the page then shows whatever it already held. Hardware
                // is appended, not cleared, so activating the page again with the same data would
                // list it twice.
                try
                {
                    var addedHardware = HardwareConfigurations.GetFromXml(hardwareAdded);
                    _viewModel.SetHardware(addedHardware);
                }
                catch
                {
                    LogManager.Write("HardwareConfigurationWizard: Failed to extract added hardware", TraceEventType.Information);
                }
            }
        }

        private void WizardPage_PageActivated(object sender, PageEventArgs e)
        {
            // Previous is hidden here, so the user cannot step back once hardware has been added.
            Wizard.CancelButton.Visible = true;
            Wizard.NextButton.Visible = true;
            Wizard.NextButton.Enabled = true;
            Wizard.NavigationPanel.Visible = true;
            Wizard.HidePreviousButton();
        }

        #region Resources

        /// <summary>
        /// Reload resources
        /// </summary>
        /// <param name="culture">The language</param>
        public override void ReloadResources(CultureInfo culture)
        {
            base.ReloadResources(culture);
            SetResources();
        }

        private void SetResources()
        {
            _viewModel.LoadResources();
        }

        #endregion
    }
}
