/*
 * Hosts the hardware selection view in a Windows Forms wizard page and carries hardware between
 * the wizard's string parameters and the view model. SetParameters empties the list and parses the
 * scanned-hardware XML. It then either fills the view model or, when the scan found nothing, shows
 * the message for the scan error code. CollectParameters writes only the rows still enabled back
 * to XML under the selected-hardware key.
 */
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
    /// A windows forms page for selection of hardware to add to the surveillance system.
    /// </summary>
    public partial class HardwareSelectionWizard : WizardPageBase
    {
        private HardwareSelectionAndConfigurationPageControl _wpfControl = new HardwareSelectionAndConfigurationPageControl();
        private ElementHost _elementHost;
        private HardwareSelectionViewModel _viewModel;

        /// <summary>
        /// Constructor
        /// </summary>
        public HardwareSelectionWizard()
        {
            InitializeComponent();
            PageName = "HardwareSelectionPage";

            _elementHost = new ElementHost();
            _elementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            WizardPage.Controls.Add(_elementHost);

            _wpfControl = new HardwareSelectionAndConfigurationPageControl();
            // Must exist before SetResources runs below, because that call loads the view model's
            // text.
            _viewModel = new HardwareSelectionViewModel();
            _wpfControl.DataContext = _viewModel;
            _elementHost.Child = _wpfControl;
            SetResources();
        }

        /// <summary>
        /// Method triggered when jumping to next page. Used to collect parameters. Returns the chosen
        /// hardware settings.
        /// </summary>
        /// <returns>(<see cref="ServerParameters.SelectedHardware "/>, string), containing the selected hardware</returns>
        public override Dictionary<string, string> CollectParameters()
        {
            Dictionary<string, string> responseParameters = new Dictionary<string, string>();
            HardwareConfigurations hardware = new HardwareConfigurations();
            foreach (var data in _viewModel.Hardware)
            {
                // Rows whose Enabled is false are dropped. If none are enabled, the parameter
                // still holds the XML of an empty collection.
                if (data.Enabled)
                {
                    hardware.Add(data.HardwareConfiguration);
                }
            }

            responseParameters.Add(ServerParameters.SelectedHardware.ToString(), HardwareConfigurations.GetAsXml(hardware));
            return responseParameters;
        }

        /// <summary>
        /// Method triggered when jumping to this page. Used to handle parameters. Gets the chosen hardware
        /// and error messages from scanning.
        /// </summary>
        /// <param name="parameters"><see cref="Dictionary{String, String}"/></param>
        public override void SetParameters(Dictionary<string, string> parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            // Clear previous added hardware when user is coming back
            _viewModel.Hardware.Clear();
            // If the scanned-hardware key is absent, the list stays empty and no message is set.
            string hardwareAvailable;
            if (parameters.TryGetValue(ServerParameters.ScannedHardware.ToString(), out hardwareAvailable))
            {
                try
                {
                    var addedHardware = HardwareConfigurations.GetFromXml(hardwareAvailable);
                    // Only a parsed but empty result looks at the scan error code. A non-empty
                    // result is handed to the view model.
                    if (addedHardware.Count <= 0)
                    {
                        SetMessageOnError(parameters);
                    }
                    else
                    {
                        _viewModel.SetHardware(addedHardware);
                    }
                }
                catch
                {
                    // An exception from parsing or from SetMessageOnError ends here, including
                    // Enum.Parse rejecting an unknown code. It is only logged, and the page keeps
                    // whatever was set before the failure.
                    LogManager.Write("HardwareSelectionWizard: Failed to extract data", TraceEventType.Information);
                }
            }
        }

        private void SetMessageOnError(Dictionary<string, string> parameters)
        {
            string errorCode;
            // A missing or empty code leaves NoCameraMessage unchanged.
            if (parameters.TryGetValue(ServerParameters.HardwareScanErrorCode.ToString(), out errorCode) 
                && !string.IsNullOrEmpty(errorCode))
            {
                // Enum.Parse is case-sensitive here and also accepts numeric strings. A name must
                // match a ScanErrorCode member exactly.
                ScanErrorCode code = (ScanErrorCode)Enum.Parse(typeof(ScanErrorCode), errorCode);
                _viewModel.NoCameraMessage = ScanResults.GetErrorMessageFromCode(code);

                // PageActivated calls ShowPreviousButton, so this hiding lasts only until the page
                // is activated again.
                if (code == ScanErrorCode.Timeout) 
                {
                    Wizard.HidePreviousButton();
                }
            }
        }

        private void WizardPage_PageActivated(object sender, PageEventArgs e)
        {
            Wizard.CancelButton.Visible = true;
            Wizard.NextButton.Visible = true;
            Wizard.NextButton.Enabled = true;
            Wizard.NavigationPanel.Visible = true;
            Wizard.ShowPreviousButton();
        }

        #region Resources

        /// <summary>
        /// Reload resources
        /// </summary>
        /// <param name="culture">The language</param>
        public override void ReloadResources(CultureInfo culture)
        {
            // The base reloads first, then the view model reloads its header texts.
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
